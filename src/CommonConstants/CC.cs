/*
 * Compile-time constants shared across the game: a debug switch, tag and object-name strings for
 * finding scene objects, the GUI layer name and a small float depth value.
 */
namespace CommonConstants
{
  public abstract class CC
  {
    public const bool DEBUG_MESSAGES = true;

    public const string TAG_NOTAG = "Untagged";
    public const string TAG_PLAYER = "Player";
    public const string TAG_ENEMY_ZOMBIE = "Enemy";    
    public const string TAG_ENEMY_CAR = "Contender";



    public const string NAME_GUI = "GUI";
    public const string NAME_CAR_COLLIDER = "Main Trigger";
    public const string NAME_PLAYER = "Player";
    public const string NAME_ENEMY_CAR = "Contender";



    public const string LAYER_GUI = "GUI";
    
    public const float Z_DEPTH = 0.005f;




  }
}
