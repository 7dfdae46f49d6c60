/*
 * Value type carrying one WindowId, sent when the game scene exits.
 */
namespace ET.EventCMD
{
    public struct ExitGameScene { public WindowId windowId; }
}
