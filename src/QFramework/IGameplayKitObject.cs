/*
 * A disposable gameplay object with start, pause, resume and stop calls and an update on/off
 * switch.
 */
using System;

namespace QFramework
{
    public interface IGameplayKitObject : IDisposable
    {
        bool EnableUpdate { get; set; }
        void GameStart();
        void GamePause();
        void GameResume();
        void GameStop();
    }
}
