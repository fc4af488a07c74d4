/*
 * Marks one of the customer's locally stored supplies as the main supply by copying its code,
 * address and municipality into a new SupplyPrincipal row in Realm.
 */
using System.Linq;
using System.Threading.Tasks;
using Bussines.Base;
using Common.functions;
using Data.models.Home;

namespace Bussines.Facade.SupplyPrincipalFacade
{
    public class ValidationSupplyPrincipalBusinessFacade : BusinessBase<ValidationSupplyPrincipalBusinessFacade>
    {
        /// <summary>
        /// Stores the customer's stored supply of that number as the main supply.
        /// </summary>
        public Task AssignSupplyPrincipal(string supplyNumber)
        {
            var realm = DataManager.RealmInstance;
            // First throws InvalidOperationException when no stored supply has that code, and this
            // happens before anything is written.
            var supply = realm.All<ListaSuministro>().First(s => s.CodigoSuministro == supplyNumber);
            realm.Write(() => realm.Add(new SupplyPrincipal
            {
                CodigoSuministro = supply.CodigoSuministro,
                Direccion = supply.Direccion,
                CodigoMunicipio = supply.CodigoMunicipio
            }));
            return Task.CompletedTask;
        }
    }
}
