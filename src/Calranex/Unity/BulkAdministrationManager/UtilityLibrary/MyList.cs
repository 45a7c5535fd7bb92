/*
 * Pairs display text with a key object of any type. ToString returns only the text, so a list
 * control that shows items through ToString displays the text while code reads Key from the
 * selected item. Both values can be replaced later through Data and Key.
 */
namespace Calranex.Unity.BulkAdministrationManager.UtilityLibrary
{
	/// <summary>
	/// MyList is used to implement a list where an item can have different
	/// display data in a list and at other places
	/// </summary>

	public class MyList
	{
		/// <summary>
		/// protected members
		/// </summary>
		protected string m_Data;
		protected object m_Key;

		/// <summary>
		/// Constructor
		/// </summary>

		public MyList(string data, object key)
		{
			m_Data = data;
			m_Key = key;
		}

		/// <summary>
		/// override ToString()
		/// </summary>

		public override string ToString() 
		{
			return m_Data;
		}

		/// <summary>
		/// public property Key
		/// </summary>

		public object Key 
		{
			set
			{
				m_Key = value;
			}

			get
			{
				return m_Key;
			}
		}

		/// <summary>
		/// public peoprty Data
		/// </summary>

		public string Data
		{
			set
			{
				m_Data = value;
			}

			get
			{
				return m_Data;
			}
		}
	}
}
