/*
 * Lists orders and deletes a single order through a VELRANEX_DBEntities context that each
 * repository instance owns.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;


namespace EAD_Project_Bootstrap.Models
{
    public interface IOrderRepository
    {

        List<Order> getOrdersFromDb();
        void removeOrdersOnBasisofID(int id);

    }
    class OrderRepository : IOrderRepository
    {
        VELRANEX_DBEntities db = new VELRANEX_DBEntities();

        public List<Order> getOrdersFromDb()
        {
            var list = from b in db.Orders
                       select b;
            return list.ToList();
        }

        /// <summary>
        /// Matches on OrderID, not Id, and removes only the first match, so other rows sharing that
        /// OrderID remain; First throws when none matches.
        /// </summary>
        public void removeOrdersOnBasisofID(int id)
        {
            var m = from y in db.Orders where y.OrderID == id select y;
            Order c = m.First<Order>();
            db.Orders.Remove(c);
            db.SaveChanges();
        }
    }
}
