/*
 * Event with no data, handled by EnterGameScene_OpenTable to open the card table.
 */
namespace ET.EventCMD
{
    public struct EnterGameScene { }
}
