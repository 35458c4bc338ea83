/*
 * Draws a minimap: a radar disc, a larger backing panel, car, zombie and lap count fields, and one
 * icon per tracked object. setMapLocation computes sizes and the radar's centre from screen width
 * and a preset corner, and Awake lays out the panels from those values. Because the class also
 * runs in edit mode, Awake first destroys leftover panels found by name, and OnDestroy removes
 * them. Callers register objects with Add and drop them with Remove. Each Update places every
 * visible icon from the object's offset to centerObject, turned by centerObject's heading and
 * clamped to the radar's edge.
 */
using UnityEngine;
using System.Collections.Generic;


[ExecuteInEditMode]
public class Radar : GUIBehaviour
{
    /// <summary>
    /// Maps a tracked type to its icon's material and size. FindIcon uses the first entry with a
    /// matching type.
    /// </summary>
    [System.Serializable]
    public class Icon
    {
        public EType        type;
        public Vector2      size;
        public Material     material;
    }

    public enum EType { ZOMBIE, CONTENDER, T_RESC_FREE, T_RESC_BLOCKED, T_RESC_FROZEN, T_UNLD_FREE, T_UNLD_BLOCKED }

    public enum radarLocationValues {topLeft, topCenter, topRight, middleLeft, middleCenter, middleRight, bottomLeft, bottomCenter, bottomRight, custom};

    /// <summary>
    /// Pairs a tracked world object with its icon. Add returns it, and Remove takes it back.
    /// </summary>
    public class CacheElement
    {
        public EType        type;
        public GameObject   gameObject;
        public GameObject   iconObject;
    }
    /* * * * * * * * * * * * * * * * * * * * * * * */
    private const string RADAR_ICON_PREFIX = "ri ";
    private GameObject radar_;
    private GameObject addRadar_;
    private GameObject zombieField;
    private GameObject carField;
    private GameObject lapsField;
    public Material radarBackgroundMaterial;
    public Material addRadarBackgroundMaterial;
    public Material zombieBackground;
    public Material carBackground;
    public Material lapsBackgroundMaterial;
    
    /* * * * * * * * * * * * * * * * * * * * * * * */
    public Icon[]       icons;
    /// <summary>
    /// The radar's origin and the heading it rotates with.
    /// </summary>
    public Transform    centerObject;
    public Vector2      mapCenterCustom;
    public float        mapWidth;
    public float        mapHeight;
    /// <summary>
    /// Converts world distance into radar offset. It also sets the clamp radius of
    /// (mapWidth/2)/mapScale world units.
    /// </summary>
    public float        mapScale = 0.3f;
    
    public float        mapSizePercent = 15;
    public radarLocationValues radarLocation = radarLocationValues.bottomLeft;
    
    /// <summary>
    /// Public, but setMapLocation overwrites it in Awake.
    /// </summary>
    public Vector2      mapCenter;
    public float 		LapsScaleX;
	public float 		LapsScaleY;
	public float 		LapsLocationX;
	public float 		LapsLocationY;
    
    private List<CacheElement> cache = new List<CacheElement>();
    private float addMapWidth;
    private float addMapHeight;
    private float carFieldWidth;
    private float carFieldHeight;
    private float zombieFieldWidth;
    private float zombieFieldHeight;
    
    void Awake()
    {
    	// Must run first, because every rect below uses the sizes and centre it computes.
    	setMapLocation();
        GameObject background = GameObject.Find("RadarBackground");
        if (background != null) {
            // DestroyImmediate works in edit mode, where Destroy is not allowed. Without this,
            // each edit-mode Awake would leave a duplicate panel.
            DestroyImmediate(background);
        }
        
        GameObject addBackground = GameObject.Find("AddRadarBackground");
        if (addBackground != null) {
            DestroyImmediate(addBackground);
        }
        
        GameObject oldZombieField = GameObject.Find("backgroundZombie");
        if (oldZombieField != null) {
            DestroyImmediate(oldZombieField);
        }
        
        GameObject oldCarField = GameObject.Find("backgroundCar");
        if (oldCarField != null) {
            DestroyImmediate(oldCarField);
        }
        
        GameObject oldLapsField = GameObject.Find("backgroundLaps");
        if (oldLapsField != null) {
            DestroyImmediate(oldLapsField);
        }
		// Zero counts as unset, so these lap defaults apply only when the Inspector leaves them at
		// 0.
		if(LapsScaleX == 0)
		{
			LapsScaleX = 0.05f; 
		}
		if(LapsScaleY == 0)
		{
			LapsScaleY = 0.01f; 
		}
		if(LapsLocationX == 0)
		{
			LapsLocationX = 4.31f; 
		}
		if(LapsLocationY == 0)
		{
			LapsLocationY = 30.635f; 
		}

        
        /* II. Создание объекта-фоновой карты */
        radar_ = CreateGUIElement("RadarBackground", radarBackgroundMaterial);
        addRadar_ = CreateGUIElement("AddRadarBackground", addRadarBackgroundMaterial);
        zombieField = CreateGUIElement("backgroundZombie", zombieBackground);
        carField = CreateGUIElement("backgroundCar", carBackground);
        lapsField = CreateGUIElement("backgroundLaps", lapsBackgroundMaterial);
        
        // Needs a ViewStatisticGame component on this same object.
        gameObject.GetComponent<ViewStatisticGame>().flag = true;
        
        SetGUIElementGeometry( radar_,
                new Rect(
                    mapCenter.x,
                    mapCenter.y,
                    mapWidth, mapHeight),
                false, true, 0.006f);
                
                
        // The panel is shifted right by 5% of the centre's x. Its y is moved by part of the height
        // difference between the panel and the radar.
        SetGUIElementGeometry( addRadar_,
                new Rect(
                    mapCenter.x + mapCenter.x * 0.05f  ,
                    mapCenter.y + (addMapHeight - mapHeight) / 2 - (addMapHeight - mapHeight) * 0.17f,
                    addMapWidth, addMapHeight),
                false, true, 0.006f);
        
        SetGUIElementGeometry( carField,
                new Rect(
                    mapCenter.x,
                    mapCenter.y + (addMapHeight - mapHeight)/2,
                    carFieldWidth, carFieldHeight),
                false, true, 0.006f);       
        
        // The zombie field sits below the car field by 28% of the height difference between the
        // panel and the radar.
        SetGUIElementGeometry( zombieField,
                new Rect(
                    mapCenter.x,
                    mapCenter.y + (addMapHeight - mapHeight)/2 + (addMapHeight - mapHeight) * 0.28f,
                    zombieFieldWidth, zombieFieldHeight),
                false, true, 0.006f);
                
        // The y position is mapCenter.y × (2 + LapsLocationY), so it grows with the radar's
        // vertical position.
        SetGUIElementGeometry( lapsField,
                new Rect(
                   mapCenter.x,
                    mapCenter.y * 2 + mapCenter.y * LapsLocationY,
                    addMapWidth * 1.2f * LapsScaleX, addMapHeight * LapsScaleY * 0.8f),
                false, true, 0.006f); 
        
    }

    /// <summary>
    /// Cleans up the panels when this component is destroyed, including in edit mode.
    /// </summary>
    void OnDestroy()
    {
        if (radar_ != null) {
            DestroyImmediate(radar_);
        }
        
        if (addRadar_ != null) {
            DestroyImmediate(addRadar_);
        }
        
        if (carField != null) {
            DestroyImmediate(carField);
        }
        
        if (zombieField != null) {
            DestroyImmediate(zombieField);
        }
        
       if (lapsField != null) {
            DestroyImmediate(lapsField);
        } 
        
    }
    
    void Update()
    {
        DrawBlipsForEnemies();
    }

    /// <summary>
    /// Returns null when no Icon is set for the type, and no icon object is created then. The new
    /// icon starts at 0,0 and moves on the next Update.
    /// </summary>
    public CacheElement Add(GameObject gameObject, EType type)
    {
        Icon icon = FindIcon(type);
        if (icon == null) {
            return null;
        }
        CacheElement element = new CacheElement();
        element.type = type;
        element.gameObject = gameObject; 
        string name = RADAR_ICON_PREFIX + System.Enum.GetName(typeof(EType), type) + " " + gameObject.name; 
        element.iconObject = CreateGUIElement( name, icon.material);
        SetGUIElementGeometry( element.iconObject,
            new Rect(0, 0, icon.size.x, icon.size.y),
            false, true);
        cache.Add(element);
        return element;
    }
    
    /// <summary>
    /// Destroy runs at the end of the frame. The element is also removed from the cache so Update
    /// stops using it.
    /// </summary>
    public void Remove(CacheElement element)
    {
        Destroy(element.iconObject);
        cache.Remove(element);
    }
    
	
	
    private void DrawBlipsForEnemies()
    {
        foreach (CacheElement element in cache) 
        {
        	// Skips elements whose target was destroyed, since Unity's null check is true for
        	// destroyed objects. It also skips icons with a disabled renderer, which stay where
        	// they are.
        	if(null != element.gameObject && element.iconObject.renderer.enabled)
        	{
            	DrawElement(element);
        	}
        }
    }
    
    private void DrawElement(CacheElement element)
    {
        Vector3 playerPos = centerObject.position;
        Vector3 targetPos = element.gameObject.transform.position;

        float distance = Vector3.Distance(playerPos, targetPos);
        
        // Farther targets are pinned to the edge in their direction. With mapWidth 192 and
        // mapScale 0.3, the limit is 320 world units, which is 96 after scaling.
        if(distance >= (mapWidth * 0.5f) / mapScale)
        {
        	distance = (mapWidth * 0.5f) / mapScale;	
        }

        float deltaX = playerPos.x - targetPos.x;
        float deltaY = playerPos.z - targetPos.z;
        // Atan2(deltaX, deltaY) on the horizontal x/z offset gives a bearing. Adding 90 and
        // subtracting centerObject's yaw turns the radar with the player.
        float angleRad = Mathf.Atan2(deltaX, deltaY);
        float angle = angleRad * Mathf.Rad2Deg + 90 - centerObject.eulerAngles.y;
        float x = distance * Mathf.Cos(angle * Mathf.Deg2Rad);
        float z = distance * Mathf.Sin(angle * Mathf.Deg2Rad);

        // Scaling happens after clamping, so no icon moves more than mapWidth/2 from mapCenter.
        x *= mapScale;
        z *= mapScale;

        SetGUIElementPosition( element.iconObject, 
                new Vector2 (mapCenter.x + x,
                		mapCenter.y + z),
                false, true);
                
    }

    /// <summary>
    /// A linear scan. It returns null when icons has no matching type.
    /// </summary>
    private Icon FindIcon(EType type)
    {
        Icon res = null;
        foreach (Icon icon in icons) 
        {
            if(icon.type == type)
            {
                res = icon;
                break;
            }
        }
        return res;
    }
    
    private void setMapLocation()
    {
    	// At screen width 1280 and 15%, the map is 192×192. The backing panel is 403.2 × about
    	// 481.96, and the car and zombie fields are 181.44 × about 56.25.
    	mapWidth = Screen.width * mapSizePercent / 100;
    	mapHeight = mapWidth ;
    	addMapWidth = mapWidth * 2.1f;
        addMapHeight = addMapWidth * 1.1953125f;
        zombieFieldWidth = addMapWidth * 0.45f;
    	zombieFieldHeight = zombieFieldWidth * 0.31f;
        carFieldWidth = addMapWidth * 0.45f;
    	carFieldHeight = carFieldWidth * 0.31f;
    	// space is used only for topRight. maxRad is a margin of 10% of map width used by the left
    	// and top positions.
    	int space = 10;
    	float maxRad = mapWidth * 0.1f;
    	
    	switch(radarLocation)
    	{
    		case radarLocationValues.topLeft:
    			mapCenter = new Vector2 (mapWidth/2 + maxRad, 
    				mapHeight/2 + maxRad);
    		break;
    		
    		case radarLocationValues.topCenter:
    			mapCenter = new Vector2 (Screen.width/2, 
    				mapHeight/2 + maxRad);
    		break;
    		
    		case radarLocationValues.topRight:
    			mapCenter = new Vector2 (Screen.width - mapWidth/2 - space, 
    				mapHeight/2 + space);
    		break;
    		
    		case radarLocationValues.middleLeft:
    			mapCenter = new Vector2 (mapWidth/2 + maxRad, 
    				Screen.height/2);
    		break;
    		case radarLocationValues.middleCenter:
    			mapCenter = new Vector2 (Screen.width/2, 
    				Screen.height/2);
    		break;
    		case radarLocationValues.middleRight:
    			mapCenter = new Vector2 (Screen.width - mapWidth/2, 
    				Screen.height/2);
    		break;
    		// At 1280×720 with a 192 map, the centre is (115.2, 624).
    		case radarLocationValues.bottomLeft:
    			mapCenter = new Vector2 (mapWidth/2 + maxRad, 
    				Screen.height - mapHeight/2);
    		break;
    		case radarLocationValues.bottomCenter:
    			mapCenter = new Vector2 (Screen.width/2, 
    				Screen.height - mapHeight/2);
    		break;
    		case radarLocationValues.bottomRight:
    			mapCenter = new Vector2 (Screen.width - mapWidth/2, 
    				Screen.height - mapHeight/2);
    		break;
    		case radarLocationValues.custom:
    			mapCenter = mapCenterCustom;
    		break;
    		// Not reached for any declared value. It only logs.
    		default: 
    		
    			DT.LogWarning(gameObject.name + ".setMapLocation() Unhandled radarLocation value: " + radarLocation);
    		
    		break;
    	}
    	
    	
    }
    
    /// <summary>
    /// Return the zombie, car and lap fields.
    /// </summary>
    public GameObject GetObjectForTextZ()
	{
		return zombieField;
	}
	public GameObject GetObjectForTextC()
	{
		return carField;
	}
	public GameObject GetObjectForTextL()
	{
		return lapsField;
	}
}
