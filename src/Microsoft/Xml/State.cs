/*
 * Declares eleven internal states, from Initial through Eof.
 */
using System.Xml; 

namespace Microsoft.Xml 
{ 
	internal enum State 
	{
		/// <summary>
		/// Initial is 0, so an unassigned State field starts here.
		/// </summary>
		Initial,
		Root, 
		Row,
		Field, 
		FieldValue, 
		EndField, 
		EndRow,
		Attr, 
		AttrValue, 
		EndRoot,
		Eof, 
	};
}
