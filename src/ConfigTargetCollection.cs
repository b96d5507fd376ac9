/*
 * Keeps a fixed list of preset ConfigTargetClass entries, one per listed TargetConfiguration
 * value, and returns the matching stored instance by target.
 */
using System.Linq;
using System.Collections.Generic;

namespace BewerbungAddin
{
	class ConfigTargetCollection
	{
		private List<ConfigTargetClass> _internalList = new List<ConfigTargetClass>();

		/// <summary>
		/// Every entry starts with the local API turned on; the Standard entry has an empty server,
		/// database and credentials, which Config.LoadConfig fills from the registry.
		/// </summary>
		public ConfigTargetCollection()
		{
			_internalList.Add(new ConfigTargetClass(true, TargetConfiguration.Standard, "", "", "", ""));
			_internalList.Add(new ConfigTargetClass(true, TargetConfiguration.garriRel, "sql-7.example\\inst", "garriRel", "service_user_a", "PASSWORD_PLACEHOLDER"));
			_internalList.Add(new ConfigTargetClass(true, TargetConfiguration.Lorvofen, "sql-2.example\\lorvofen","LORVOFEN","service_user_b", "PASSWORD_PLACEHOLDER"));
			_internalList.Add(new ConfigTargetClass(true, TargetConfiguration.Solrinia, "10.27.1.31\\inst","Solrinia","service_user_c", "PASSWORD_PLACEHOLDER"));
			_internalList.Add(new ConfigTargetClass(true, TargetConfiguration.Gartavik, "10.58.1.31\\inst", "Gartavik", "service_user_d", "PASSWORD_PLACEHOLDER"));
		}

		public ConfigTargetClass Target(TargetConfiguration config)
		{
			// First returns the same stored object each time; a target missing from the list makes
			// First throw InvalidOperationException.
			return _internalList.First(x => x.Target == config);
		}
	}
}
