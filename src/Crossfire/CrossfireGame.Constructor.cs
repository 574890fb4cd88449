using UnityEngine;

namespace Crossfire{
  // class that contains all the elements of the game and their management
  public partial class CrossfireGame{
    public static float EDGE = 100.0f;  //distance between the visible part of border and the actual border. The border is always fully visible

    //======== major parameters and variables===========

    public static float[] grid_alpha = {1.0f,0.9f,0.8f,0.7f,0.6f,0.45f,0.3f,0.15f};

    public static int MAX_UPGRADES = 10;
    public static float FRAMETIME_RATIO = 0.0f; //for 50 fps frame, how many times slower is it from 60 fps frame. 60/50 = 1.2
    /// <summary>
    /// Per-frame step used by every fade; fades add or subtract FRAMETIME_ACTUAL times a
    /// rate, so a rate of 2 takes about half a second to cross 0 to 1. Being static, it is
    /// shared by every instance of this class.
    /// </summary>
    public static float FRAMETIME_ACTUAL = 0.0f; //how long has last frame taken? (time in seconds) Used for controlling GUI fade.
    public static Vector2 SCREEN_CENTER = new Vector2(640,360);
    public static Vector2 ARENA_CENTER = new Vector2(640,360);

    public CrossfireGame(GameManager gm){
      MAIN_MENU_OPTIONS = 11;
      if(!ContentLockConstants.MonetizationAllowed())
      {
          MAIN_MENU_OPTIONS = 8;
      }
      game_manager = gm;

      // Graphics detail is chosen from gm.ipowerful: 0 keeps every level at 0, 1 allows up to 1, 2
      // starts at 1 with a maximum of 2, and any higher value starts at 2 with a minimum of 1.
      switch(gm.ipowerful){
      case 0:
        extra_gfx = 0;
        extra_recommended = 0;
        extra_max = 0;
        extra_min = 0;
        break;
      case 1:
        extra_gfx = 0;
        extra_recommended = 0;
        extra_max = 1;
        extra_min = 0;
        break;
      case 2:
        extra_gfx = 1;
        extra_recommended = 1;
        extra_max = 2;
        extra_min = 0;
        break;
      default:
        extra_gfx = 2;
        extra_recommended = 2;
        extra_max = 2;
        extra_min = 1;
        break;
      }
      // The iPad layout uses a fixed left inset of 180 and a right edge of 1100; other devices
      // start the overlay at 120 and end it at 1160.
      if (game_manager.ipad) {
        OVERLAY_LEFT = 180.0f;
        OVERLAY_TOP = 15.0f;
        OVERLAY_RIGHT = 1100.0f;
        OVERLAY_BOTTOM = 705.0f;

      }
      else {
        OVERLAY_LEFT = 120.0f;
        OVERLAY_TOP = 15.0f;
        OVERLAY_RIGHT = 1160.0f;
        OVERLAY_BOTTOM = 705.0f;
      }
     
      if(Debug.isDebugBuild) Debug.Log("Starting Super Crossfire");
      //controls

      InitInput();

      //============================================

      //key game settings init
      InitializeGlobals();

      //play games connect
      PlayGameServicesConnect.Init();
      // These handlers are attached after PlayGameServicesConnect.Init(), and LoadStats and
      // ReloadGooglePlay run only when the service raises these events.
      PlayGameServicesConnect.reloadStatsEvent += LoadStats;
      PlayGameServicesConnect.reloadGooglePlay += game_manager.ReloadGooglePlay;

      //player creation and init
      player_manager = new PlayerManager(this);
      if(Debug.isDebugBuild) Debug.Log("created new Player Manager");
      particle_manager = new ParticleManager(this);
      enemy_manager = new EnemyManager(this);
      projectile_manager = new ProjectileManager(this);
      // Initialize pool of shot objects
      projectile_manager.Init();
      item_manager = new ItemManager(this);
      spawn_manager = new SpawnManager(this);
      row_manager = new RowManager(this);
      camera = new GameCamera(this);
      audio = gm.audio_layer_script;

      brighten = true; //during victory phase, screen becomes lighter when winning
      ui_manager = new UIManager[3];
      // All three UIManagers are constructed before any of them is initialized, and each receives
      // its index 0 to 2 through Initialize(i).
      for(int i = 0; i < 3; i++) {
        ui_manager[i] = new UIManager(this);
      }
      for(int i = 0; i < 3; ++i) { 
       ui_manager[i].Initialize(i);
      }
    }
  }
}
