/*
 * Drives the main camera's field of view and the fight camera paths. The component sits under a
 * camera whose field of view the main camera copies every frame between Restart and Reset.
 * FightManager's IsPlayingCameraNormalPath picks the normal path (cameraPath) or the other one
 * (cameraPath12); the methods give the chosen path to a FightActionModelList, play paths through
 * SendMessage, and store the path's end field of view and the current rotation for Reset to
 * restore.
 */
using UnityEngine;


public class UpdateCameraFieldOfView : MonoBehaviour {

	Camera flagCamera;
	bool isRestart = false;
	/// <summary>
	/// Field of view that Reset puts back; SetCameraFieldOfView replaces it with the end value of
	/// the chosen path.
	/// </summary>
	private float defaultCameraView = 32;
	/// <summary>
	/// Identity means no rotation was stored, so Reset leaves the rotation alone; a stored rotation
	/// that is exactly identity is therefore never restored.
	/// </summary>
	private Quaternion defaultCameraRot = Quaternion.identity;

	public void Awake()
	{
		flagCamera = transform.parent.GetComponent<Camera>();
	}

	void Update () {
	  	// Only between Restart and Reset does the main camera follow the parent camera.
	  	if(isRestart) 
	  	{
	  		Camera.main.fieldOfView = flagCamera.fieldOfView;

	  	}
	}

	public void Reset()
	{
		isRestart = false;
		Camera.main.fieldOfView = defaultCameraView;
		if(defaultCameraRot != Quaternion.identity)
		{
			Camera.main.transform.parent.rotation = defaultCameraRot;
		}
	}

	public void Restart()
	{
		isRestart = true;
	}

	public void SetCameraFieldOfView(float fieldOfView,Quaternion defaultCameraRot)
	{
		defaultCameraView = fieldOfView;
		this.defaultCameraRot = defaultCameraRot;
	}

	/// <summary>
	/// Stores the chosen path's FOV at its end (GetPathFOV(1)) and the main camera parent's current
	/// rotation for Reset. Enemy lists pursue on cameraPath6 and leave on cameraPath1; others use
	/// cameraPath8 and cameraPath2.
	/// </summary>
	public void InitCameraAppearView(FightActionModelList fightActionModelList)
	{

		if(SingletonInstance<FightManager>.Instance.IsPlayingCameraNormalPath)
		{
			fightActionModelList.appearPath = SingletonInstance<FightManager>.Instance.cameraPath;
			fightActionModelList.appearPathBezierAnimator = SingletonInstance<FightManager>.Instance.cameraPathBezierAnimator; 

		}
		else
		{
			fightActionModelList.appearPath = SingletonInstance<FightManager>.Instance.cameraPath12;
			fightActionModelList.appearPathBezierAnimator = SingletonInstance<FightManager>.Instance.cameraPath12BezierAnimator;
	  	
  		}

  		float fov = fightActionModelList.appearPathBezierAnimator.bezier.GetPathFOV(1);
	  	SetCameraFieldOfView(fov,Camera.main.transform.parent.rotation);

        if (fightActionModelList.campType == HeroCampType.enemy)
        {
            fightActionModelList.pursueFightPath = SingletonInstance<FightManager>.Instance.cameraPath6;
            fightActionModelList.OutPath = SingletonInstance<FightManager>.Instance.cameraPath1;

        }
        else
        {
            fightActionModelList.pursueFightPath = SingletonInstance<FightManager>.Instance.cameraPath8;
            fightActionModelList.OutPath = SingletonInstance<FightManager>.Instance.cameraPath2;

        }

       // Copies the paths to the next list only, one step down; lists further along keep their
       // own.
       if(fightActionModelList.next != null)
	  	{
	  	  fightActionModelList.next.appearPath = fightActionModelList.appearPath;
	  	  fightActionModelList.next.appearPathBezierAnimator = fightActionModelList.appearPathBezierAnimator;
	  	  fightActionModelList.next.OutPath =  fightActionModelList.OutPath;
	  	  fightActionModelList.next.pursueFightPath =  fightActionModelList.pursueFightPath;
	  	}
	}

	/// <summary>
	/// Flips the mode and swaps the list to the other path; Seek(0) between Stop and Play restarts
	/// it from its start. A null list changes nothing, not even the mode.
	/// </summary>
	public void ChangeCameraAppearView(FightActionModelList fightActionModelList)
	{
		if(fightActionModelList != null)
	    {

	    	if(fightActionModelList.appearPath != null)
	    	{
				fightActionModelList.appearPath.SendMessage("Stop");
	  	  	}
	  		if(SingletonInstance<FightManager>.Instance.IsPlayingCameraNormalPath)
	  		{
	  			 //由正常镜头转出场镜头
	  			 SingletonInstance<FightManager>.Instance.IsPlayingCameraNormalPath = false;
	  			 fightActionModelList.appearPath = SingletonInstance<FightManager>.Instance.cameraPath12;
				 fightActionModelList.appearPathBezierAnimator = SingletonInstance<FightManager>.Instance.cameraPath12BezierAnimator; 
				 fightActionModelList.appearPath.SendMessage("Stop");
				 SingletonInstance<FightManager>.Instance.cameraPath12BezierAnimator.Seek(0);
				 fightActionModelList.appearPath.SendMessage("Play");

				 float fov = SingletonInstance<FightManager>.Instance.cameraPath12BezierAnimator.bezier.GetPathFOV(1);
	  				SetCameraFieldOfView(fov,Camera.main.transform.parent.rotation);
	  		}
	  		else 
	  		{

	  			//由出场镜头转正常镜头
	  			SingletonInstance<FightManager>.Instance.IsPlayingCameraNormalPath = true;
	  			 fightActionModelList.appearPath = SingletonInstance<FightManager>.Instance.cameraPath;
				 fightActionModelList.appearPathBezierAnimator = SingletonInstance<FightManager>.Instance.cameraPathBezierAnimator; 
				 fightActionModelList.appearPath.SendMessage("Stop");
				 SingletonInstance<FightManager>.Instance.cameraPathBezierAnimator.Seek(0);
				 fightActionModelList.appearPath.SendMessage("Play");

				 float fov = SingletonInstance<FightManager>.Instance.cameraPathBezierAnimator.bezier.GetPathFOV(1);
	  				SetCameraFieldOfView(fov,Camera.main.transform.parent.rotation);
	  		}

		}

	}

	public void PlayCameraAppearAnimation()
	{
		 // The guard applies only while Global.IsDebug is true.
		 if (Global.IsDebug)
	        {
	            if (SingletonInstance<FightManager>.Instance.FightPanel == null || SingletonInstance<FightManager>.Instance.cameraPathBezierAnimator == null)
	            {
	                return;
	            }
	        }
	  float fov = 0;

	  if(SingletonInstance<FightManager>.Instance.IsPlayingCameraNormalPath)
	  {
	  	 SingletonInstance<FightManager>.Instance.cameraPathBezierAnimator.Seek(0);
		 SingletonInstance<FightManager>.Instance.cameraPath.SendMessage("Play");
		 fov = SingletonInstance<FightManager>.Instance.cameraPathBezierAnimator.bezier.GetPathFOV(1);
	  }
	  else
	  {
	  	 // The other path starts from its end (Seek(1)) while the normal path starts from 0; in
	  	 // both cases the FOV jumps straight to the path's end value.
	  	 SingletonInstance<FightManager>.Instance.cameraPath12BezierAnimator.Seek(1);
		 SingletonInstance<FightManager>.Instance.cameraPath12.SendMessage("Play");
		 fov = SingletonInstance<FightManager>.Instance.cameraPath12BezierAnimator.bezier.GetPathFOV(1);

	  }

	  Camera.main.fieldOfView = fov;
        
	}

	/// <summary>
	/// Places the parent camera at the first control point of the active path, fetching the camera
	/// again rather than relying on Awake.
	/// </summary>
	public void SetCameraAppearPosAndRot()
	{
		CameraPathBezierControlPoint cameraPathBezierControlPoint = null;
	    if(SingletonInstance<FightManager>.Instance.IsPlayingCameraNormalPath)
		{
			cameraPathBezierControlPoint = SingletonInstance<FightManager>.Instance.cameraPathBezierAnimator._bezier.controlPoints[0];
		}
		else
		{
			cameraPathBezierControlPoint = SingletonInstance<FightManager>.Instance.cameraPath12BezierAnimator._bezier.controlPoints[0];
		}

		flagCamera = transform.parent.GetComponent<Camera>();
		flagCamera.transform.position = cameraPathBezierControlPoint.transform.position;
		flagCamera.transform.rotation = cameraPathBezierControlPoint.transform.rotation;
	}

	/// <summary>
	/// Stops the pursue path when the list is pursuing, then replays the appear path from the start
	/// when IsNeedIdleCameraBack holds; a null list does nothing.
	/// </summary>
	public void PlayCameraWhenActionComplete(FightActionModelList fightActionModelList)
	{

	   if(fightActionModelList != null)
	   {

	  		if(fightActionModelList.pursueFightPath != null && fightActionModelList.IsPursue())
	  		{
				fightActionModelList.pursueFightPath.SendMessage("Stop");
	  		} 

	  		if(fightActionModelList.appearPath != null && fightActionModelList.IsNeedIdleCameraBack())
	  		{
				fightActionModelList.appearPath.SendMessage("Stop");
				fightActionModelList.appearPathBezierAnimator.Seek(0);
				fightActionModelList.appearPath.SendMessage("Play");
	  		}

       }
       
	}


	
}
