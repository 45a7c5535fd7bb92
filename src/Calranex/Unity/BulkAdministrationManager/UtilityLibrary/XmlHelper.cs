using System.IO;
using System.Xml;

namespace Calranex.Unity.BulkAdministrationManager.UtilityLibrary
{
	/// <summary>
	/// This class provides helper methods for XmlNode and XmlElement objects
	/// </summary>
	public class XmlHelper
	{
		public XmlHelper()
		{
		}
		
		private static System.Xml.Schema.ValidationEventArgs validationErrorArgs;
		
		/// <summary>
		/// Get the value of an attribute.  If the attribute doesn't exist, return an empty string
		/// </summary>
		public static string GetAttributeValue(XmlNode node,string attrName)
		{
			if((node.Attributes!=null)&&(node.Attributes[attrName]!=null))
			{
				return node.Attributes[attrName].Value;
			}
			return "";
		}
		/// <summary>
		/// Set an attribute value.  Create the attribute if it doesn't already exist
		/// </summary>
		public static void SetAttributeValue(ref XmlNode node, string attrName,string val)
		{
			if(node.Attributes[attrName]==null)
			{
				node.Attributes.Append(node.OwnerDocument.CreateAttribute(attrName));
			}
			node.Attributes[attrName].Value = val;
		}
		/// <summary>
		/// Has attribute
		/// </summary>
		public static bool HasAttribute(XmlNode node, string attrName)
		{
			if(node.Attributes[attrName]!=null)
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// Remove an attribute
		/// </summary>
		public static void RemoveAttributeValue(ref XmlNode node, string attrName)
		{
			if(node.Attributes[attrName]!=null)
			{
				node.Attributes.Remove(node.Attributes[attrName]);
			}
		}

		/// <summary>
		/// Set a node's inner text value.
		/// </summary>
		public static void SetTextElementValue(ref XmlNode node,string val)
		{
			XmlNode text = node.SelectSingleNode("text()");
			//no node?  Create
			if(text==null)
			{
				text = node.OwnerDocument.CreateTextNode("");
				node.AppendChild(text);
			}
			if(text!=null)
			{
				text.Value = val;
			}
		}
		/// <summary>
		/// Set the inner text value of a child name.  If the child doesn't exist, create it
		/// </summary>
		public static void SetChildElement(ref XmlNode node, string childName, string val)
		{
			XmlNode child = node.SelectSingleNode(childName);
			//create child element if it doesn't exist
			if(child==null)
			{
				child = node.OwnerDocument.CreateElement(childName);
				node.AppendChild(child);
			}
			SetTextElementValue(ref child,val);
		}
		/// <summary>
		/// Get the child element.  If the child doesn't exist and bCreate is true, create the element
		/// </summary>
		public static XmlNode GetChildElement(XmlNode node, string childName,bool bCreate)
		{
			XmlNode child = node.SelectSingleNode(childName);
			if(child==null)
			{
				if(bCreate)
				{
					child = node.OwnerDocument.CreateElement(childName);
					node.AppendChild(child);
				}
			}
			return child;
		}
		
		/// <summary>
		/// Get the inner text value for a child element
		/// </summary>
		public static string GetChildElement(XmlNode node,string childName)
		{
			XmlNode child = node.SelectSingleNode(childName);
			if(child==null)
			{
				return "";
			}
			return GetTextElementValue(child);
		}
		/// <summary>
		/// Get the inner text value for an element
		/// </summary>
		public static string GetTextElementValue(XmlNode node)
		{
			XmlNode text = node.SelectSingleNode("text()");
			if(text!=null && text.Value!=null)
			{
				return text.Value;
			}
			return "";
		}
		
		private static bool valid = true;
		private static string validationError = "";
		private static long validationErrors = 0;
		
		static System.Diagnostics.TraceSwitch generalTraceSwitch = Calranex.Unity.BulkAdministrationManager.UtilityLibrary.UnityLoggerSettings.applicationTraceSwitch;
		
		/// <summary>
		/// Validate an xml document against an xsd defined at path
		/// </summary>
		public static string Validate(XmlDocument doc,string xsdPath)
		{
			valid = true;
			validationError = "";
			System.Xml.Schema.XmlSchemaCollection coll = new System.Xml.Schema.XmlSchemaCollection();
			try
			{
				coll.Add("",xsdPath);
			}
			catch(System.Xml.Schema.XmlSchemaException ex)
			{
				return ex.Message;
			}
			XmlTextReader reader = new XmlTextReader(new System.IO.StringReader(doc.OuterXml));
			reader.XmlResolver = null;
			XmlValidatingReader vread = new XmlValidatingReader(reader);
			vread.XmlResolver = null;
			vread.ValidationType=ValidationType.Schema;
			vread.Schemas.Add(coll);
			vread.ValidationEventHandler += new System.Xml.Schema.ValidationEventHandler(ValidationEventHandle);
			while(vread.Read() && valid)
			{
				;
			}
			if(!valid)
			{
				return validationError+"\r\n\r\n"+vread.Value;
			}
			return "";
		}
		/// <summary>
		/// Validate an xml node only against an xsd defined at path
		/// </summary>
		public static string ValidateNode(XmlNode node,string xsdPath)
		{
			valid = true;
			validationError = "";
			System.Xml.Schema.XmlSchemaCollection coll = new System.Xml.Schema.XmlSchemaCollection();
			try
			{
				coll.Add("",xsdPath);
			}
			catch(System.Xml.Schema.XmlSchemaException ex)
			{
				return ex.Message;
			}
			XmlTextReader reader = new XmlTextReader(new StringReader(node.OuterXml));
			reader.XmlResolver = null;
			XmlValidatingReader vread = new XmlValidatingReader(reader);
			vread.XmlResolver = null;
			vread.ValidationType=ValidationType.Schema;
			vread.Schemas.Add(coll);
			vread.ValidationEventHandler += new System.Xml.Schema.ValidationEventHandler(ValidationEventHandle);
			while(vread.Read() && valid)
			{
				;
			}

			if(!valid)
			{
				System.Diagnostics.Trace.WriteLineIf(generalTraceSwitch.TraceVerbose,validationError);
				return validationError+"\r\n\r\n"+vread.Value;
			}
			return "";
		}
		
		/// <summary>
		/// Manage the validation events
		/// </summary>
		public static void ValidationEventHandle(object sender,System.Xml.Schema.ValidationEventArgs args)
		{
			valid = false;
			if(validationError.Length>0)
			{
				validationError+="\r\n";
			}
			validationError += args.Message;
			validationErrorArgs = args;
			validationErrors++;
		}
	}
}
