// Stand-in for the ET framework's Scene, SceneType, SceneHelper and a scene factory (library not available here).
namespace ET
{
    public enum SceneType
    {
        None = 0,
        Process = 1,
        CardTableScene = 2,
    }

    // A scene is the domain of everything under it; events are published to a scene and reach the
    // handlers of its SceneType.
    public sealed class Scene : Entity
    {
        public SceneType SceneType { get; }

        internal Scene(long id, SceneType sceneType)
        {
            Id = id;
            InstanceId = IdGenerater.Instance.GenerateInstanceId();
            Domain = this;
            SceneType = sceneType;
        }
    }

    public static class EntitySceneFactory
    {
        // A new scene, a child of parent (it stays its own domain).
        public static Scene CreateScene(long id, SceneType sceneType, string name, Entity parent)
        {
            Scene scene = new Scene(id, sceneType);
            parent.Attach(scene, id, false);
            return scene;
        }
    }

    public static class SceneHelper
    {
        public static Scene DomainScene(this Entity entity) => (Scene)entity.Domain;
    }
}
