// Replacement for the vehicle-controller asset's settings and camera (RCC_Settings, RCC_Camera):
// only what the menu and the Play scene set and call. No vehicle is driven and nothing is filmed.

/// <summary>The driving behaviour and mobile controls chosen in the menu.</summary>
public class RCC_Settings
{
    internal static RCC_Settings instance;

    public static RCC_Settings Instance => instance ??= new RCC_Settings();

    public enum BehaviorType { Custom, Racing, Simulator, SemiArcade }

    public enum MobileController { TouchScreen, Gyro, SteeringWheel }

    public BehaviorType behaviorType;

    public MobileController mobileController;
}

/// <summary>The driving camera: each change steps to the next mode; the mode follows cameraSwitchCount.</summary>
public class RCC_Camera : UnityEngine.MonoBehaviour
{
    public enum CameraMode { Chase, Driver, Top }

    public int cameraSwitchCount;

    public CameraMode cameraMode => (CameraMode)(cameraSwitchCount % 3);

    public void ChangeCamera()
    {
        cameraSwitchCount++;
    }
}
