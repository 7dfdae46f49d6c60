/*
 * Each [ObjectSystem]-marked class forwards one lifecycle event of a CardTable (awake, every
 * update, destroy) to the matching static CardTableSystem method. The logic lives there, and these
 * classes only dispatch.
 */
namespace ET
{
    [ObjectSystem]
    public class CardTableAwakeSystem : AwakeSystem<CardTable>
    {
        protected override void Awake(CardTable self)
        {
            CardTableSystem.Awake(self);
        }
    }

    [ObjectSystem]
    public class CardTableUpdateSystem : UpdateSystem<CardTable>
    {
        protected override void Update(CardTable self)
        {
            CardTableSystem.Update(self);
        }
    }

    [ObjectSystem]
    public class CardTableDestroySystem : DestroySystem<CardTable>
    {
        protected override void Destroy(CardTable self)
        {
            CardTableSystem.Destroy(self);
        }
    }
}
