/*
 * Plays a splash sequence before the game scene as a state machine in Update, while OnGUI draws
 * bands of current_texture for the current state. State 0 computes a uniform scale and goes to 9,
 * which fades a band in. State 5 holds it for 1.33 seconds, and 6 fades it out while a dimmed
 * lower band fades in. State 7 loads the MainGame scene once and then stays in 8. A first tap can
 * skip ahead, and draw_fade drives both alpha and camera background.
 */
using UnityEngine;

public class PreGame : MonoBehaviour {

	public Texture2D current_texture;
	public Camera camera;

	float timer;
	float LOAD_BRIGHT=0.3f;

	int intro_state;
	int screen_width;
	int screen_height;
	float draw_scale_x;
	float draw_scale_y;
	float draw_fade; // Draw fade transition
	
	int tap_count=0;
	int screen_center_x;
	int screen_center_y;



		
	public void Awake(){
		camera=GameObject.Find("Main Camera").GetComponent<Camera>();
		
	}
	
	
		public void Update(){
		
		switch(intro_state){
			case 0:
				screen_width=Screen.width;
				screen_height=Screen.height;

				
				screen_center_x=screen_width/2;
				screen_center_y=Screen.height/2;
				
				// Scales against half of a 1024 by 768 reference and keeps the smaller axis so the
				// image keeps its shape; a 1280 by 720 screen gives 0.625 and 0.46875, so both
				// become 0.46875.
				draw_scale_x=(0.5f*screen_width)/1024.0f;
				draw_scale_y=(0.5f*screen_height)/768.0f;
				draw_scale_x=draw_scale_y=Mathf.Min(draw_scale_x,draw_scale_y);				

				intro_state=9;
				break;
			case 1:
				// This fade-in at 2 per second takes half a second; the fades at 3 per second
				// below take about a third.
				draw_fade=Mathf.Min(1.0f,draw_fade+Time.deltaTime*2.0f);
				if(draw_fade>=1.0f){
					intro_state=2;
					timer=0.0f;
				}
				break;
			case 2:
				timer+=Time.deltaTime;
				if(timer>=1.33f){
					intro_state=3;
					timer=0.0f;
				}
				break;
			case 3:
				draw_fade=Mathf.Max(0.0f,draw_fade-Time.deltaTime*3.0f);
				if(draw_fade<=0.0f){
					intro_state=4;
					timer=0.0f;
				}
			
				break;
			case 4:
				draw_fade=Mathf.Min(1.0f,draw_fade+Time.deltaTime*3.0f);
				if(draw_fade>=1.0f){
					intro_state=9;
					timer=0.0f;
					// Resets the fade so state 9 starts its fade-in from transparent.
					draw_fade=0.0f;
				}
				break;
				
			case 9:
				draw_fade=Mathf.Min(1.0f,draw_fade+Time.deltaTime*3.0f);
				if(draw_fade>=1.0f){
					intro_state=5;
					timer=0.0f;
				}
				break;
			case 5:
				timer+=Time.deltaTime;
				if(timer>=1.33f){
					intro_state=6;
					timer=0.0f;
				}
				
				break;
			case 6:
				draw_fade=Mathf.Max(0.0f,draw_fade-Time.deltaTime*3.0f);
				if(draw_fade<=0.0f){
					intro_state=7;
					timer=0.0f;
				}
				break;
				
			case 7:
				if(Debug.isDebugBuild)
				{
					Debug.Log("LOADING");
				}
				Application.LoadLevel("MainGame");
				// Moving to 8 makes the load call run only once.
				intro_state=8;
				
				
				break;
			case 8:
				break;
		}
		
		// tap_count counts consecutive frames on which a touch begins, and any other frame resets
		// it, so it equals 1 only on the first such frame. timer grows only in states 2 and 5 and
		// is zeroed on each state change, so a skip needs over a second of holding there.
		if(Input.touchCount>0 && Input.GetTouch(0).phase==TouchPhase.Began && timer>1.0f){
			tap_count++;
		}
		else{
			tap_count=0;
		}
		
		if(tap_count==1){
			if(intro_state==1 || intro_state==2 || intro_state==3){
				draw_fade=0.0f;
				intro_state=4;
			}
			else if(intro_state==4 || intro_state==5 || intro_state==6 || intro_state==9){
				intro_state=7;
				
			}
		
		}

	

		
	}


	public void OnGUI(){
		Rect dest;
		// Source rects are in normalised texture coordinates: full width and 0.3 high, with src.y
		// choosing which band is drawn.
		Rect src=new Rect(0,0,1.0f,0.3f);
		
		
		switch(intro_state){
			case 0:
			case 1:
			case 2:
			case 3:
				dest=new Rect(screen_center_x-(draw_scale_x*current_texture.width),
						 screen_center_y-(draw_scale_y*current_texture.height*0.275f),
						 draw_scale_x*2.0f*current_texture.width,
						 draw_scale_y*0.6f*current_texture.height);
						 
				src.y=0.325f;
				Graphics.DrawTexture(dest,current_texture,src,0,0,0,0,new Color(0.5f,0.5f,0.5f,draw_fade*0.5f));
				
				break;		
			case 4:	
				// The background goes from white to black as draw_fade rises to 1.
				camera.backgroundColor=Color.Lerp(Color.white,Color.black,draw_fade);
				break;
			case 9:
				camera.backgroundColor=Color.black;
				dest=new Rect(screen_center_x-(draw_scale_x*current_texture.width),
						 screen_center_y-(draw_scale_y*current_texture.height*0.32f),
						 draw_scale_x*2.0f*current_texture.width,
						 draw_scale_y*0.6f*current_texture.height);
						 
				src.y=0.75f;
				Color c=new Color(0.5f,0.5f,0.5f,draw_fade*0.5f);
				Graphics.DrawTexture(dest,current_texture,src,0,0,0,0,c);
				
				break;				
			case 5:
			case 6:
				dest=new Rect(screen_center_x-(draw_scale_x*current_texture.width),
						 screen_center_y-(draw_scale_y*current_texture.height*0.32f),
						 draw_scale_x*2.0f*current_texture.width,
						 draw_scale_y*0.6f*current_texture.height);
						 
				src.y=0.75f;
				c=new Color(0.5f,0.5f,0.5f,draw_fade*0.5f);
				Graphics.DrawTexture(dest,current_texture,src,0,0,0,0,c);
				
				dest=new Rect(screen_center_x-(draw_scale_x*current_texture.width),
						 screen_center_y+(draw_scale_y*current_texture.height*0.9f),
						 draw_scale_x*2.0f*current_texture.width,
						 draw_scale_y*0.6f*current_texture.height);
						 
				src.y=-0.1f;
				// The lower band uses the opposite fade, so it appears as the upper one
				// disappears.
				c=new Color(LOAD_BRIGHT*0.5f,LOAD_BRIGHT*0.5f,LOAD_BRIGHT*0.5f,(1.0f-draw_fade)*0.5f);
				Graphics.DrawTexture(dest,current_texture,src,0,0,0,0,c);
				

				
				break;	
			case 7:
			case 8:
				camera.backgroundColor=Color.black;

				dest=new Rect(screen_center_x-(draw_scale_x*current_texture.width),
						 screen_center_y+(draw_scale_y*current_texture.height*0.9f),
						 draw_scale_x*2.0f*current_texture.width,
						 draw_scale_y*0.6f*current_texture.height);
						 
				src.y=-0.1f;
				c=new Color(LOAD_BRIGHT*0.5f,LOAD_BRIGHT*0.5f,LOAD_BRIGHT*0.5f,1.0f*0.5f);
				Graphics.DrawTexture(dest,current_texture,src,0,0,0,0,c);
				

	
				break;	
		}
	}
}
