/*
 * Moves the hero directly from joystick input. Each frame, while the joystick is active and the
 * hero is not jumping, any deflection switches the hero off A* and turns on its controller radius.
 * Beyond the MoveJoystick.distance dead zone, the stick direction is rotated by the camera, the
 * hero faces it and the CharacterController moves it forward with gravity. Moving also clears the
 * hero's target and tracking. SetSpeed and ResetSpeed switch between speed 40 (Run) and 21 (Stand)
 * and update the toolbar view.
 */
using UnityEngine;

/// <summary>
/// 摇杆操作角色移动
/// </summary>
public class JoystickController : MonoBehaviour {
    private const float defaultSpeed = 21f;

    public float speed = defaultSpeed;
    public float gravity = 20;

    CharacterController controller;
    Transform cameraTf;
    Hero rolePlayer;

    private int actionType = ActionConstants.Stand;

    public void SetSpeed() {
        speed = 40;
        Toolbar.Instance.ChangeWalkView(true);
        actionType = ActionConstants.Run;
    }

    public void ResetSpeed() {
        speed = defaultSpeed;
        Toolbar.Instance.ChangeWalkView(false);
        actionType = ActionConstants.Stand;
    }

    public Role RolePlayer {
        get {
            return rolePlayer;
        }
        set {
            // Only a Hero is kept. Any other role becomes null, which stops Update from moving
            // anything.
            rolePlayer = value as Hero;
        }
    }

    void Awake() {
        controller = GetComponent<CharacterController>();
        cameraTf = SceneManager.Instance.MapScene.MainCamera.transform;
    }

    void Update() {
        if (rolePlayer != null && MoveJoystick.Instance.Flag && !rolePlayer.IsJumping) {
            if (MoveJoystick.Instance.Distance > 0) {
                PlayerManager.Instance.HeroPlayer.TurnCharacterControllerRadius(true);
                PlayerManager.Instance.HeroPlayer.TurnAstar(false);
            }
            if (MoveJoystick.Instance.Distance > MoveJoystick.distance) {
                rolePlayer.TargetMapObject = null;
                rolePlayer.IsTracking = false;
                Vector3 joystickDir = new Vector3(MoveJoystick.Instance.Direction.x, 0, MoveJoystick.Instance.Direction.y);
                // Rotating by the camera makes the stick camera-relative. Only x and z are used
                // below, and the hero keeps its own y, so it faces a level point.
                Vector3 newCameraDir = cameraTf.rotation * joystickDir;
                Vector3 desiredPos = new Vector3(transform.position.x + newCameraDir.x, transform.position.y, transform.position.z + newCameraDir.z);
                transform.LookAt(desiredPos);
                Vector3 moveDirection = transform.TransformDirection(Vector3.forward);
                moveDirection *= speed;
                // Example: at speed 21 and gravity 20, each second moves 21 units forward and 20
                // down, scaled per frame by deltaTime.
                moveDirection.y -= gravity;

                controller.Move(moveDirection * Time.deltaTime);
                RolePlayer.ActionType = actionType;
                rolePlayer.IsJoystickWalking = true;
            } else {
                // Inside the dead zone the hero is marked as not joystick-walking, but A* stays
                // off if the stick was deflected at all.
                rolePlayer.IsJoystickWalking = false;
            }
        }
    }
}
