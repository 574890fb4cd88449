/*
 * Unity component that builds the game on Awake and drives it each frame. StartGame detects screen
 * shape and device tier, then sets up audio, the bloom camera, the CrossfireGame instance and two
 * render layers before setting finishedStart. Update runs game logic. LateUpdate draws and copies
 * the game's vertex buffers into the base and UI meshes. The pause and focus callbacks pause the
 * game and handle the Google Play and purchase waits.
 */
using UnityEngine;
using System.Collections;

using Crossfire;

public class GameManager : MonoBehaviour {
	private CrossfireGame game;
	
	public int ipowerful = 3;
	
	public GameObject render_layer;
	public RenderLayer render_layer_script;
	public GameObject render_layer_ui;
	public RenderLayer render_layer_ui_script;
	public GameObject audio_layer;
	public AudioLayer audio_layer_script;
	public Camera overlay_camera;
	public CameraBloom bloom;
	
	public BoxCollider box;
	public bool first_time = true;
	
	public bool ipad;
	public string resolution;
	
	private bool finishedStart = false;
	
	public Material tiltTutMat;
	
	private float time;
	
	void Awake()
	{
		StartGame();
	}
	
	protected void OnApplicationPause(bool paused)
	{
		// On resume, once the game exists, it is always paused after the Google Play or purchase
		// checks, so play does not continue on its own.
		if (!paused)
		{
			if (game != null) {
				if(game.game_state == GameState.GS_GOOGLE_PLAY)
				{
					game.CheckGooglePlayConnection();
				}
				else if (game.iap_waiting)
				{
					game.iap_waiting = false;
				}
				game.PauseGame();
			}
		}
		else
		{
			PlayGameServicesConnect.PanicStopSyncing();
		}
	}
	
	protected void OnApplicationFocus(bool focused)
	{
		if (!focused)
		{
			if (game != null) 
			{
				if (game.game_state == GameState.GS_GOOGLE_PLAY)
				{
					game.CheckGooglePlayConnection();
				}
				else
				{
					game.PauseGame();
				}
			}
		}
	}
	
	private void StartGame()
	{
		finishedStart = false;
		Debug.Log("STARTING game.");
		
		// An aspect ratio below 1.4 counts as a tablet: 4:3 gives 1.33 and sets ipad, while 16:9
		// gives 1.78 and clears it.
		if((float)Screen.width/(float)Screen.height < 1.4f)
		{
			ipad = true;
		}
		else
		{
			ipad = false;
		}
		
		// Ranks the device from 0 to 3. Any generation not listed, including newer ones, gets the
		// top tier 3.
		switch(iPhoneSettings.generation)
		{
			case iPhoneGeneration.iPhone:
			case iPhoneGeneration.iPhone3G:
			case iPhoneGeneration.iPodTouch1Gen:
				ipowerful = 0;
				break;
			case iPhoneGeneration.iPodTouch2Gen:
				ipowerful = 1;
				break;
			case iPhoneGeneration.iPhone3GS:
			case iPhoneGeneration.iPodTouch3Gen:
			case iPhoneGeneration.iPad1Gen:
			case iPhoneGeneration.iPhone4:
			case iPhoneGeneration.iPodTouch4Gen:
				ipowerful = 2;
				break;
			default:
				ipowerful = 3;
				break;			
		}
		
		// Scaled so a 4:3 screen gives 1.0 and a 16:9 screen about 1.33.
		float rendX = (float)Screen.width/(float)Screen.height * 0.75f;
		
		box = GetComponent<BoxCollider>();
		
		audio_layer = GameObject.Find("AudioLayer");
		audio_layer_script = audio_layer.GetComponent<AudioLayer>();
		audio_layer_script.InitAudio();
		overlay_camera = GameObject.Find("Overlay Camera").GetComponent<Camera>();
		
		bloom = new CameraBloom();
		bloom.Init(rendX,overlay_camera);
		
		game = new CrossfireGame(this);
		game.Initialize();
		CrossfireGame.InitAndroidConfigLink();
		
		game.InitAtlasUVs();
		
		render_layer = GameObject.Find("RenderLayerBase");
		render_layer_script = render_layer.GetComponent<RenderLayer>();
		render_layer_script.InitRenderLayer(500);
		game.ui_manager[1].origAtlasMat = game.game_manager.render_layer_script.material;
		
		render_layer_ui = GameObject.Find("RenderLayerUI");
		render_layer_ui_script = render_layer_ui.GetComponent<RenderLayer>();
		render_layer_ui_script.InitRenderLayer(1000);
		
		// The game's vertex arrays must exist before the render layers take them below.
		game.InitXArrays();
		
		render_layer_script.InitializeArrays(game.vertices, game.UVs, game.colors, game.triIndices);
		render_layer_ui_script.InitializeArrays(game.u_vertices, game.u_UVs, game.u_colors, game.u_triIndices);
		
		StartCoroutine(game.CheckForPhoneSlidedStatus());
		
		Debug.Log("Finished Starting game.");
		finishedStart = true;
	}
	
	
	void Update()
	{
		if (!finishedStart)
			return;
		
		game.Update();

		if(bloom != null && render_layer_script != null && render_layer_ui_script != null)
		{
			// A 1000-unit bounding cube around the camera keeps Unity from culling the meshes as
			// the camera moves.
			render_layer_script.mesh.bounds = new Bounds(bloom.cam_position,Vector3.one * 1000);
			render_layer_ui_script.mesh.bounds = new Bounds(bloom.cam_position,Vector3.one * 1000);
		}
	}
	
	void OnUIDeactivatedEvent()
	{
		if(!ipad)
		{
			game.audio.UnPauseMusic();
		}
	}
	
	public void ScrollRight()
	{
		game.ScrollRight();


		if(game.GetMousePoints()["DARK_CHAPTER_1_MP"].isEnabled)
		{
			game.setGOPos("DARK_CHAPTER_1_MP");
		}
		else
		{
			game.setGOPos("CHAPTER_BACK_MP");
		}		
	}
	public void ScrollLeft()
	{
		game.ScrollLeft();

		// Picks the highest-numbered enabled chapter, searching from 6 down to 1. If none is
		// enabled, no position is set.
		for(int i = 6; i > 0; i--)
		{
			if(game.GetMousePoints()["CHAPTER_"+i+"_MP"].isEnabled)
			{
				game.setGOPos("CHAPTER_"+i+"_MP");
				break;
			}
		}
	}
	
	void LateUpdate () 
	{
		if (!finishedStart)
			return;
		
		game.UpdateButtons();
		game.Draw();
		// Triangle indices are only re-sent after a clear, because Unity's Clear drops them.
		// Vertices, UVs and colors are rewritten every frame.
		if (game.meshReset) 
		{
			render_layer_script.mesh.Clear();
		}
		

		render_layer_script.mesh.vertices = game.b_vertices;
		render_layer_script.mesh.uv = game.b_UVs;
		render_layer_script.mesh.colors = game.b_colors;
		
		if(game.meshReset)
			render_layer_script.mesh.triangles = game.b_triIndices;
		
		if (first_time) 
		{
			render_layer_ui_script.mesh.Clear();
		}
		
		render_layer_ui_script.mesh.vertices = game.u_vertices;
		render_layer_ui_script.mesh.uv = game.u_UVs;
		render_layer_ui_script.mesh.colors = game.u_colors;

		if (first_time)
		{
			render_layer_ui_script.mesh.triangles = game.u_triIndices;
			first_time = false;
		}
	}

	public void OnApplicationQuit()
	{
	    game.SaveStats();
	}
	
	public void ReloadGooglePlay()
	{
		// Outside the Google Play screen this does nothing; on that screen, the refresh runs half
		// a second later.
		if(game.game_state == GameState.GS_GOOGLE_PLAY)
			StartCoroutine(WaitToReloadGooglePlay(0.5f));
	}
	
	private IEnumerator WaitToReloadGooglePlay(float time)
	{
		yield return new WaitForSeconds(time);
		game.RefreshGooglePlay();
	}
}
