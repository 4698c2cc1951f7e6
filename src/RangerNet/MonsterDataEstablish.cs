/*
 * What is needed to create a monster: the owner's user id, its unit category and id, the boss id
 * and extra boss life, whether it was called, its camp and the view category. Built locally or
 * from an InstantiateMonster event, and queued in RangerHandle.mdes until the battle scene is ready.
 */
namespace RangerNet
{
    public class MonsterDataEstablish
    {
        public string UserID;
        public UnitCategory unitCategory;
        public int Id;
        public int BossID;
        public int BossAddHp;
        public bool IsCall;
        public CampType CampType;
        public ViewCategory ViewCategory;
    }
}
