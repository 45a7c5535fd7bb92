/*
 * Holds one shared ResourceManager, built by the static constructor before first use, for
 * localized lookups.
 */
using System.Resources;
using System.Reflection;

namespace Calranex.Unity.BulkAdministrationManager
{
  namespace Resources
  {
    public class BamResources
    {
      static public ResourceManager LocRM = null;

      BamResources ()
      {}

      static BamResources ()
      {
        // The base name and the executing assembly select which embedded resource set is read.
        LocRM = new ResourceManager("Calranex.Unity.BulkAdministrationManager.BamResources.Resources",
            System.Reflection.Assembly.GetExecutingAssembly());
      }
    }
  }
}
