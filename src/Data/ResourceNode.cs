/*
 * Models a tree of virtualization resources, each node with a name, id and type. AddNode links a
 * child in both directions so that lookups can climb through parentNode. A host lookup can start
 * from any node: a host returns itself, a cluster yields its host children, and a resource pool
 * defers to its parent. Sort reorders every level recursively with ResourceNodeComparer.
 */
using System;
using System.Collections.Generic;

namespace Inspector2Installer.Data
{
   public class ResourceNode
   {
      public string name = "";
      public string id = "";
      public RESOURCE_TYPE resourceType = RESOURCE_TYPE.VMHost;
      public List<ResourceNode> subNodes = new List<ResourceNode>();
      public ResourceNode parentNode = null;

      public override string ToString()
      {
         return this.name + " (" + resourceType + ")";
      }

      public void AddNode(ResourceNode node)
      {
         node.parentNode = this;
         this.subNodes.Add(node);
      }

      /// <summary>
      /// Checks direct children only, not deeper levels, and only those typed VMHost; the match
      /// ignores case, so "Web01" matches "web01".
      /// </summary>
      public bool VmAlreadyExists(string name) {
         foreach (ResourceNode rn in this.subNodes) {
            if (rn.resourceType == RESOURCE_TYPE.VMHost &&
                name.ToLower() == rn.name.ToLower()) {
               return true;
            }
         }

         return false;
      }

      public ResourceNode GetVMHostNode()
      {
         // A node without a parent (the root) yields null even when it is itself a host; any other
         // type, or any exception during the walk, also ends in null.
         if (this.parentNode == null) return null;

         try
         {
            if (this.resourceType == RESOURCE_TYPE.VMHost)
            {
               return this;
            }
            else if (this.resourceType == RESOURCE_TYPE.Cluster)
            {
               return this.GetVMHostFromCluster();
            }
            else if (this.resourceType == RESOURCE_TYPE.ResourcePool)
            {
               return this.parentNode.GetVMHostNode();
            }
         }
         catch
         {
         }

         return null;
      }

      /// <summary>
      /// Walks the tree the same way as GetVMHostNode but collects every host, so a cluster adds
      /// all of its host children; the caller's list is only appended to, never cleared.
      /// </summary>
      public void GetVMHostNodes(List<ResourceNode> list)
      {
         if (this.parentNode == null) return;

         try
         {
            if (this.resourceType == RESOURCE_TYPE.VMHost)
            {
               list.Add(this);
            }
            else if (this.resourceType == RESOURCE_TYPE.Cluster)
            {
               this.GetVMHostsFromCluster(list);
            }
            else if (this.resourceType == RESOURCE_TYPE.ResourcePool)
            {
               this.parentNode.GetVMHostNodes(list);
            }
         }
         catch
         {
         }
      }

      public ResourceNode GetVMHostFromCluster()
      {
         foreach (ResourceNode rn in subNodes)
         {
            if (rn.resourceType == RESOURCE_TYPE.VMHost)
            {
               return rn;
            }
         }

         return null;
      }

      public void GetVMHostsFromCluster(List<ResourceNode> list)
      {
         foreach (ResourceNode rn in subNodes)
         {
            if (rn.resourceType == RESOURCE_TYPE.VMHost)
            {
               list.Add(rn);
            }
         }
      }


      public void Sort() {
         ResourceNodeComparer comparer = new ResourceNodeComparer();
         subNodes.Sort(comparer);

         foreach (ResourceNode node in subNodes) {
            node.Sort();
         }
      }
   }

   class ResourceNodeComparer : IComparer<ResourceNode>
   {
      public int Compare(ResourceNode x, ResourceNode y)
      {
         try
         {
            // When the types differ, a cluster sorts first and a host second, and two other
            // differing types compare equal; within one type, names sort case-insensitively.
            // Example: pool "a", host "b", cluster "c" sort to cluster "c", host "b", pool "a".
            if (x.resourceType != y.resourceType)
            {
               if (x.resourceType == RESOURCE_TYPE.Cluster) return -1;
               if (y.resourceType == RESOURCE_TYPE.Cluster) return 1;

               if (x.resourceType == RESOURCE_TYPE.VMHost) return -1;
               if (y.resourceType == RESOURCE_TYPE.VMHost) return 1;
            }
            else
            {
               return String.Compare(x.name, y.name, true);
            }
         }
         catch
         {
         }

         return 0;
      }
   }
}
