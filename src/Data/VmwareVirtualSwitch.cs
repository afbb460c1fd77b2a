/*
 * Holds a virtual switch's name and its port group names.
 */
using System.Collections.Generic;

namespace Inspector2Installer.Data
{
   public class VmwareVirtualSwitch
   {
      public string name = "";
      public List<string> portGroups = new List<string>();
   }

}
