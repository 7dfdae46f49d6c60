using FairyGUI;

namespace ET
{
    /// <summary>
    /// Builds the game's scene under the root once the world is up, then opens the login window.
    /// Every event the game publishes afterwards goes to this scene.
    /// </summary>
    [Event(SceneType.Process)]
    public class EntryEvent1_InitGame : AEvent<EntryEvent1>
    {
        protected override async ETTask Run(Scene scene, EntryEvent1 args)
        {
            Scene gameScene = EntitySceneFactory.CreateScene(IdGenerater.Instance.GenerateId(), SceneType.CardTableScene, "CardTableScene", scene);
            gameScene.AddComponent<UserData>();
            gameScene.AddComponent<SoundManage>();
            gameScene.AddComponent<UIManage>();
            gameScene.AddComponent<IAPComponent>();
            gameScene.AddComponent<AppRatingComponent>();
            UIPackage.AddPackage("UIMainPackage");
            UIManageSystem.ShowUI(UIManage.Instance, WindowId.UILogin);
            await ETTask.CompletedTask;
        }
    }
}
