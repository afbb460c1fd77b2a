/*
 * The kinds of node in the VMware resource tree.
 */
namespace Inspector2Installer.Data
{
   public enum RESOURCE_TYPE
   {
      VMHost,
      Cluster,
      ResourcePool,
      DataCenter
   }
}
