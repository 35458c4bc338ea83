/*
 * Runs a race checkpoint in a chain of points. When the player's main trigger enters the active
 * point, it adds a timer bonus, updates the race statistics, passes activity to its child and aims
 * the guide arrow at that child. Awake caches the renderer's material and builds flame color sets.
 * Update recolors whenever the active flag has changed since the last frame, which is how the
 * child shows its new state.
 */
using UnityEngine;

public class PointForRace : MonoBehaviour {

    public PointForRace child;
    public GameObject arrow;
    Material circleMaterial_normal;
    public Material circleMaterial_deActive;
    public Color deActive;
    public Color isActive;
    public ViewStatisticGame statGame;
    Color _isAct, _deAct;
    bool active;
    bool underCarLastState;
    public bool IsStart = false;
    public int ccounter;
    private Radar.CacheElement _curr;
    private bool activeLastState;
    Color[] flameColorAnimation_free;
    Color[] flameColorAnimation_blocked;
    protected Radar.CacheElement currentRadarElement;

    private Radar.CacheElement radarElement;

    void OnTriggerEnter(Collider other) {
        // Requiring active makes each point count once; it is cleared a few lines below.
        if (ItsPlayerOnPoint(other) && active) {
            GameObject.Find("TimerLbl").GetComponent<TimerLbl>().racePointBonus();
            GameObject.Find("GUI").GetComponent<ViewStatisticGame>().RacePointsCheck_();
            underCarLastState = true;
            // Awake sets the start point's counter to -1, so the first crossing brings it to 0 and
            // each later crossing adds one.
            if (IsStart == true) {
                ccounter++;
            }
            active = false;
            ReColoring();
            arrow.GetComponent<_arrowRotation>().curPoint = child.gameObject;
            // The child's field is set directly, and the child's own Update notices the change and
            // recolors it.
            child.active = true;
            ReColoring(child);
        }
    }

    void OnTriggerStay(Collider other) {
        if (ItsPlayerOnPoint(other) && !underCarLastState) {
            underCarLastState = true;
        }
    }

    /// <summary>
    /// Matches only a collider named Main Trigger whose root object is named Player.
    /// </summary>
    bool ItsPlayerOnPoint(Collider coll) {
        return (coll.transform.root.name == "Player" && coll.name == "Main Trigger");
    }

    ParticleAnimator PointAnimator {
        get {
            return transform.Find("Mission Star").GetComponent<ParticleAnimator>();
        }
    }

    void SetPointFlameOutWard(Color[] color) {
        // The comparison is by array reference, not by the colors inside.
        if (PointAnimator.colorAnimation != color) {
            PointAnimator.colorAnimation = color;
        }
    }

    void ShowPointAsNormal() {
        SetPointCircleOutward(circleMaterial_normal);
    }

    void ShowPointAsDeActive() {
        SetPointCircleOutward(circleMaterial_deActive);
    }

    void SetPointCircleOutward(Material material) {
        if (this.renderer.material != material) {
            this.renderer.material = material;
        }
    }

    void ReColoring(PointForRace obj){
        if (active == true) {
           
            radarElement = GameObject.Find("GUI").GetComponent<Radar>().Add(gameObject, Radar.EType.T_UNLD_FREE);
            radarElement.iconObject.renderer.enabled = true;        
        } else if (radarElement != null) {
            GameObject.Find("GUI").GetComponent<Radar>().Remove(radarElement);
        }
        ShowPointAsNormal();
    }

    void ReColoring() { // если активен - подсвечиваем цветом isActive, если не активен - цветом deActive
        if (active == true) {
            GetComponent<Renderer>().material.color = _isAct;
            transform.Find("Mission Star").GetComponent<ParticleAnimator>().colorAnimation = flameColorAnimation_free;
            // The radar handle is kept so that deactivating can later remove the same marker.
            radarElement = GameObject.Find("GUI").GetComponent<Radar>().Add(gameObject, Radar.EType.T_UNLD_FREE);
            radarElement.iconObject.renderer.enabled = true;
        } else {
            transform.Find("Mission Star").GetComponent<ParticleAnimator>().colorAnimation = flameColorAnimation_blocked;
            GetComponent<Renderer>().material.color = _deAct;
            if (radarElement != null) {
                GameObject.Find("GUI").GetComponent<Radar>().Remove(radarElement);
            }
        }
    }

	void Awake() {
        if (IsStart == true) {
            arrow.GetComponent<_arrowRotation>().curPoint = gameObject;
        }
        statGame = gameObject.transform.root.GetComponent<ViewStatisticGame>();
        _isAct = isActive;
        _deAct = deActive;
        // The particle animator takes five color keys: the free set repeats the active color, and
        // the blocked set is fully transparent, which hides the flame.
        flameColorAnimation_free = new Color[] { _isAct, _isAct, _isAct, _isAct, _isAct };
        flameColorAnimation_blocked = new Color[] { Color.clear, Color.clear, Color.clear, Color.clear, Color.clear };
        // Cached before any recoloring so that ShowPointAsNormal can put this material back.
        circleMaterial_normal = this.renderer.material;
        active = false;
        // Only the start point begins active; every other point waits for its predecessor to
        // activate it.
        if (IsStart == true) {
            active = true;
            ccounter = -1;
        }
        ReColoring();
        ShowPointAsNormal();
	}


    void Start () {
        // Seeds the change check so that Update does not recolor on the first frame for the state
        // Awake already applied.
        activeLastState = active;
    }
	
	void Update () {
        if (activeLastState != active) {
            // Both branches call the same ReColoring, which picks its colors from active itself.
            if (active == true) {
                ReColoring();
            } else {
                ReColoring();
            }
            ShowPointAsNormal();
            activeLastState = active;
        }
	}
}
