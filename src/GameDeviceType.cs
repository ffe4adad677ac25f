/*
 * Lists the two device types, NORMAL and PRINT, held in UIManager.deviceType.
 */
namespace GameUtil {
	public enum GameDeviceType { NORMAL, PRINT }
}
