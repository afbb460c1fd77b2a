/*
 * Holds a datastore's name with its free and total size, and can build one from a space-separated
 * text line.
 */
using System;

namespace Inspector2Installer.Data
{
   public class VmwareDatastore
   {
      public string name = "";
      public double freeGb = 0;
      public double totalGb = 0;

      public VmwareDatastore()
      {
      }

      public VmwareDatastore(string lineToParse)
      {
         //datastore1                                   132.0  233.0 true VMFS-5.81
         string[] items = lineToParse.Split(new char[]{' '}, StringSplitOptions.RemoveEmptyEntries);
         // The last two neighbouring tokens that both read as numbers become the free and total
         // sizes, so fields after them (as above) are passed over; without such a pair the last two
         // tokens are taken. The tokens before the sizes are rejoined with single spaces as the
         // name; "my store  10.5 20" gives "my store", 10.5 and 20. A failed parse leaves 0, and
         // under three tokens the defaults stay.
         if (items.Length >= 3)
         {
            int sizes = items.Length - 2;
            for (int i = items.Length - 2; i >= 1; i--)
            {
               double d;
               if (double.TryParse(items[i], out d) && double.TryParse(items[i + 1], out d))
               {
                  sizes = i;
                  break;
               }
            }

            name = items[0];
            for (int i = 1; i < sizes; i++)
            {
               name += " " + items[i];
            }

            double.TryParse(items[sizes], out freeGb);
            double.TryParse(items[sizes + 1], out totalGb);
         }
      }

      public override string ToString()
      {
         return name + " (" + freeGb + " free out of " + totalGb + ")";
      }
   }
}
