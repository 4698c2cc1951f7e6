/*
 * What is needed to create an element on a battle grid: the owner's user id, the grid, the
 * element, its camp and the view category. Built locally or from an InstantiateElement event, and
 * queued in RangerHandle.edes until the battle scene is ready.
 */
namespace RangerNet
{
    public class ElementDataEstablish
    {
        public string UserID;
        public int battleGridID;
        public int elementID;
        public CampType campType;
        public ViewCategory ViewCategory;
    }
}
