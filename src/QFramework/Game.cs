/*
 * Game bundles an event system, a dependency container and a GameMode. The constructor calls the
 * virtual InitGameMode, so subclasses can supply their own mode, but it runs before their
 * constructor bodies. Dispose releases only the event system.
 */
using System;
using UnityEngine;

namespace QFramework
{
    public class Game: IDisposable
    {
        public TypeEventSystem EventSystem = new TypeEventSystem();

        public IQFrameworkContainer Container = new QFrameworkContainer();
        
        public Game()
        {
            InitGameMode();
        }
        
        public GameMode GameMode { get; protected set; }


        protected virtual void InitGameMode()
        {
            GameMode = new GameMode();
        }

        public void Dispose()
        {
            if (EventSystem!=null)
            {
                EventSystem.Dispose();
            }
        }
    }
}
