/*
 * Switches between normal and sniper zoom on each GUI pass, following the player's Zoom activity.
 * With zoom active and the game neither ended nor paused, it shows the sniper crosshair and
 * narrows the field of view. Otherwise it clears the crosshair and restores the field of view read
 * in Awake. Win and pause events also clear the crosshair.
 */
using UnityEngine;

public class sniper : MonoBehaviour {
	
	public Texture DefaultCrosshair;
	public Texture SniperCrosshair;
	protected vp_FPPlayerEventHandler m_Player;
	protected vp_SimpleCrosshair m_crosshair;
	protected vp_FPCamera m_camera;
	public static bool isActionCameraActive;
	public static bool isGameEnds;

	public static bool isGamePause;

	private string SniperName;
	private AudioClipContainer ClipContainer;
	private int ZoomInCounter;
	private int ZoomOutCounter;
	public float FieldOfViewSetting = 50;
	float DefaultFOV = 60;
	// Use this for initialization
	protected virtual void Awake()
	{
		m_Player = FindObjectOfType(typeof(vp_FPPlayerEventHandler)) as vp_FPPlayerEventHandler;
		m_crosshair = FindObjectOfType(typeof(vp_SimpleCrosshair)) as vp_SimpleCrosshair;
		m_camera = FindObjectOfType(typeof(vp_FPCamera)) as vp_FPCamera;
		DefaultFOV = m_camera.RenderingFieldOfView;
		SniperName = PlayerPrefs.GetString("SelectedWeapon");
		isGameEnds = false;
		isGamePause = false;
		ClipContainer = FindObjectOfType(typeof(AudioClipContainer)) as AudioClipContainer;
		InGameLevelManager.OnWins +=DisableCrosshair;
		vp_UFPSMobileDemo.OnPauses +=DisableCrosshair;
	}
	void OnGUI(){
		if (m_Player.Zoom.Active == true && isGameEnds == false && isGamePause == false) {
			if(ZoomInCounter == 0){
				audio.PlayOneShot(ClipContainer.ZoomInClip);
				ZoomInCounter++;
			}

			if(ZoomOutCounter > 0){
				ZoomOutCounter = 0;
			}
			m_crosshair.m_ImageCrosshair = SniperCrosshair;
			m_camera.RenderingFieldOfView = FieldOfViewSetting;
		}
		else{
			// Each counter is cleared by the other branch, so each clip plays once per change of
			// state; the first pass without zoom also plays the zoom out clip.
			if(ZoomOutCounter == 0){
				audio.PlayOneShot(ClipContainer.ZoomOutClip);
				ZoomOutCounter++;
			}

			if(ZoomInCounter > 0){
				ZoomInCounter = 0;
			}
			m_crosshair.m_ImageCrosshair = null;
			m_camera.RenderingFieldOfView = DefaultFOV;
		}
		// Applied after the zoom branch, so an action camera or an ended game hides the crosshair
		// even while zoomed.
		if (isActionCameraActive == true) {
			m_crosshair.m_ImageCrosshair = null;
		}
		if (isGameEnds == true) {
			m_crosshair.m_ImageCrosshair = null;
		}

	}
	void OnDestroy(){
		InGameLevelManager.OnWins -=DisableCrosshair;
		vp_UFPSMobileDemo.OnPauses -=DisableCrosshair;
	}
	public void DisableCrosshair(){
		m_crosshair.m_ImageCrosshair = null;
	}
}
