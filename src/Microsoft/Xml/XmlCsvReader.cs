/*
 * Exposes a delimited text file as a forward-only XML node stream by subclassing XmlReader. Load
 * parses the whole file once into a list of string arrays through ReadRecord and derives the
 * column names. Read then moves one state field through root, row, field, text and end-element
 * steps. NodeType, LocalName, Value and Depth all answer from that state plus the record and field
 * indexes. Attribute navigation saves the row's state in elementState, and Read restores it
 * through MoveToElement before advancing.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml;

namespace Microsoft.Xml
{
	/// <summary>
	/// Reads a CSV file as XML: a RootName element holding one RowName element per record. With
	/// ColumnsAsAttributes each cell is an attribute of its row, otherwise a child element. With
	/// FirstRowHasColumnNames the first record names the columns (lower-cased; repeated names get a
	/// number appended), else they are column1, column2, ... Quoted cells may hold the delimiter,
	/// doubled quotes and line breaks.
	/// </summary>
	public class XmlCsvReader : XmlReader
	{
		private bool columnsAsAttributes;
		private bool firstRowHasColumnNames;
		private char delimiter = ',';
		private string rootName = "root";
		private string rowName = "row";
		private string href;
		private string[] columnNames;
		private ArrayList records;
		/// <summary>
		/// Starts at -1 so that the first increment in Read lands on record 0.
		/// </summary>
		private int recordIndex = -1;
		/// <summary>
		/// Shared by child fields and attributes as the index into both columnNames and the current
		/// record.
		/// </summary>
		private int fieldIndex = -1;
		private State state = State.Initial;
		/// <summary>
		/// The element state to return to when leaving attribute navigation.
		/// </summary>
		private State elementState;
		/// <summary>
		/// Column names are added to this table, so callers comparing against NameTable entries get
		/// the same string instances.
		/// </summary>
		private XmlNameTable nameTable = new NameTable();

		public XmlCsvReader()
		{
		}

		#region CSV settings
		public bool ColumnsAsAttributes
		{
			get { return columnsAsAttributes; }
			set { columnsAsAttributes = value; }
		}

		public bool FirstRowHasColumnNames
		{
			get { return firstRowHasColumnNames; }
			set { firstRowHasColumnNames = value; }
		}

		public char Delimiter
		{
			get { return delimiter; }
			set { delimiter = value; }
		}

		public string RootName
		{
			get { return rootName; }
			set { rootName = value; }
		}

		public string RowName
		{
			get { return rowName; }
			set { rowName = value; }
		}

		/// <summary>
		/// The CSV file to read.
		/// </summary>
		public string Href
		{
			get { return href; }
			// Clearing records makes the next Load parse the new file; state is left as it is.
			set { href = value; records = null; }
		}

		/// <summary>
		/// The column names, as they appear as attribute or element names.
		/// </summary>
		public string[] ColumnNames
		{
			get
			{
				// Reading ColumnNames parses the file early, so Href must already be set.
				Load();
				return columnNames;
			}
		}
		#endregion

		#region CSV parsing
		private void Load()
		{
			// records doubles as the loaded flag.
			if (records != null)
			{
				return;
			}
			records = new ArrayList();
			// The true argument turns on byte order mark detection, so a BOM overrides the default
			// code page.
			using (StreamReader reader = new StreamReader(href, Encoding.Default, true))
			{
				string[] record;
				while ((record = ReadRecord(reader)) != null)
				{
					// A record holding one blank cell, such as an empty line or a line of spaces,
					// is dropped; a line like ",," gives three fields and is kept.
					if (record.Length == 1 && record[0].Trim().Length == 0)
					{
						continue;
					}
					records.Add(record);
				}
			}
			// Without a header, the widest record sets the column count, and shorter records read
			// as empty cells through Cell.
			int width = 0;
			foreach (string[] record in records)
			{
				width = Math.Max(width, record.Length);
			}
			string[] header = null;
			if (firstRowHasColumnNames && records.Count > 0)
			{
				header = (string[])records[0];
				records.RemoveAt(0);
				// With a header, its length alone fixes the column count.
				width = header.Length;
			}
			columnNames = new string[width];
			Hashtable used = new Hashtable();
			for (int i = 0; i < width; i++)
			{
				// Header names are trimmed and lower-cased; blank ones become columnN, with N the
				// 1-based position.
				string name = header != null ? header[i].Trim().ToLower() : "";
				// EncodeLocalName escapes characters not allowed in XML names, so "first name"
				// becomes first_x0020_name.
				name = name.Length > 0 ? XmlConvert.EncodeLocalName(name) : "column" + (i + 1);
				string unique = name;
				// Repeated names get the first free number: a header "id,id,id" gives id, id1,
				// id2.
				for (int n = 1; used.Contains(unique); n++)
				{
					unique = name + n;
				}
				used[unique] = true;
				columnNames[i] = nameTable.Add(unique);
			}
		}

		/// <summary>
		/// Reads one record; null at the end of the file.
		/// </summary>
		private string[] ReadRecord(TextReader reader)
		{
			// Reading one character first tells end of file (null) apart from an empty last line,
			// which yields one empty field.
			int c = reader.Read();
			if (c == -1)
			{
				return null;
			}
			ArrayList fields = new ArrayList();
			StringBuilder field = new StringBuilder();
			bool quoted = false;
			for (; c != -1; c = reader.Read())
			{
				if (quoted)
				{
					// Inside quotes a doubled quote is one literal quote, and a lone quote ends
					// quoting while the field goes on, so a"b"c reads as abc.
					if (c == '"')
					{
						if (reader.Peek() == '"')
						{
							field.Append('"');
							reader.Read();
						}
						else
						{
							quoted = false;
						}
					}
					else
					{
						// Line breaks inside quotes stay in the cell, so one record can span
						// several lines.
						field.Append((char)c);
					}
				}
				else if (c == '"')
				{
					quoted = true;
				}
				else if (c == delimiter)
				{
					fields.Add(field.ToString());
					field.Length = 0;
				}
				else if (c == '\r' || c == '\n')
				{
					// \r\n, a lone \r and a lone \n each end exactly one record.
					if (c == '\r' && reader.Peek() == '\n')
					{
						reader.Read();
					}
					break;
				}
				else
				{
					field.Append((char)c);
				}
			}
			// The last field is always added, so "a,b" gives two fields.
			fields.Add(field.ToString());
			return (string[])fields.ToArray(typeof(string));
		}

		private string[] CurrentRecord
		{
			get { return (string[])records[recordIndex]; }
		}

		private string Cell(int index)
		{
			string[] record = CurrentRecord;
			// Columns missing from a short record read as empty strings.
			return index < record.Length ? record[index] : "";
		}
		#endregion

		#region XmlReader
		public override bool Read()
		{
			// Leaving any attribute first means Read advances from the row that owns it.
			MoveToElement();
			switch (state)
			{
				case State.Initial:
					Load();
					state = State.Root;
					return true;
				case State.Root:
				case State.EndRow:
					// With no records the root is reported empty, so the next Read goes straight
					// to Eof with no EndRoot.
					if (state == State.Root && records.Count == 0)
					{
						state = State.Eof;
						return false;
					}
					// With two records the sequence is Root, Row 0 ... EndRow, Row 1 ... EndRow,
					// EndRoot, then Eof.
					recordIndex++;
					state = recordIndex < records.Count ? State.Row : State.EndRoot;
					return true;
				case State.Row:
					// Attribute rows and rows with no columns are empty elements with no EndRow
					// node, so Read jumps to the next record.
					if (columnsAsAttributes || columnNames.Length == 0)
					{
						goto case State.EndRow;
					}
					fieldIndex = 0;
					state = State.Field;
					return true;
				case State.Field:
					// An empty cell skips its text node and moves straight to EndField.
					if (Cell(fieldIndex).Length == 0)
					{
						goto case State.FieldValue;
					}
					state = State.FieldValue;
					return true;
				case State.FieldValue:
					state = State.EndField;
					return true;
				case State.EndField:
					fieldIndex++;
					state = fieldIndex < columnNames.Length ? State.Field : State.EndRow;
					return true;
				// After EndRoot, or once at Eof, Read returns false.
				default:
					state = State.Eof;
					return false;
			}
		}

		public override XmlNodeType NodeType
		{
			get
			{
				switch (state)
				{
					case State.Root:
					case State.Row:
					case State.Field:
						return XmlNodeType.Element;
					case State.FieldValue:
					case State.AttrValue:
						return XmlNodeType.Text;
					case State.EndField:
					case State.EndRow:
					case State.EndRoot:
						return XmlNodeType.EndElement;
					case State.Attr:
						return XmlNodeType.Attribute;
					default:
						return XmlNodeType.None;
				}
			}
		}

		public override string LocalName
		{
			get
			{
				switch (state)
				{
					case State.Root:
					case State.EndRoot:
						return rootName;
					case State.Row:
					case State.EndRow:
						return rowName;
					case State.Field:
					case State.EndField:
					case State.Attr:
						// Field elements and attributes take their name from the same column
						// index.
						return columnNames[fieldIndex];
					default:
						return "";
				}
			}
		}

		public override string Name
		{
			get { return LocalName; }
		}

		public override string Value
		{
			get
			{
				switch (state)
				{
					case State.FieldValue:
					case State.Attr:
					case State.AttrValue:
						// An attribute's value is the cell itself; AttrValue shows the same text
						// as a text node.
						return Cell(fieldIndex);
					default:
						return "";
				}
			}
		}

		public override int Depth
		{
			get
			{
				switch (state)
				{
					case State.Root:
					case State.EndRoot:
						return 0;
					case State.Row:
					case State.EndRow:
						return 1;
					case State.Field:
					case State.EndField:
					case State.Attr:
						return 2;
					case State.FieldValue:
					case State.AttrValue:
						return 3;
					default:
						return 0;
				}
			}
		}

		public override bool IsEmptyElement
		{
			get
			{
				// These three cases match the shortcuts Read takes for empty roots, rows and
				// fields.
				return (state == State.Root && records.Count == 0) ||
					(state == State.Row && (columnsAsAttributes || columnNames.Length == 0)) ||
					(state == State.Field && Cell(fieldIndex).Length == 0);
			}
		}

		public override int AttributeCount
		{
			get { return RowHasAttributes ? columnNames.Length : 0; }
		}

		private bool RowHasAttributes
		{
			get
			{
				// While positioned on an attribute, answer for the row it belongs to.
				State current = (state == State.Attr || state == State.AttrValue) ? elementState : state;
				return current == State.Row && columnsAsAttributes;
			}
		}

		public override string GetAttribute(int i)
		{
			if (!RowHasAttributes || i < 0 || i >= columnNames.Length)
			{
				throw new ArgumentOutOfRangeException("i");
			}
			return Cell(i);
		}

		public override string GetAttribute(string name)
		{
			// IndexOf compares exactly, so a lookup must use the encoded, lower-cased column name.
			int i = RowHasAttributes ? Array.IndexOf(columnNames, name) : -1;
			return i >= 0 ? Cell(i) : null;
		}

		public override string GetAttribute(string name, string namespaceURI)
		{
			// Only the empty namespace matches, since no column has one.
			return namespaceURI == null || namespaceURI.Length == 0 ? GetAttribute(name) : null;
		}

		public override bool MoveToAttribute(string name)
		{
			int i = RowHasAttributes ? Array.IndexOf(columnNames, name) : -1;
			if (i < 0)
			{
				return false;
			}
			MoveToAttributeIndex(i);
			return true;
		}

		public override bool MoveToAttribute(string name, string ns)
		{
			return (ns == null || ns.Length == 0) && MoveToAttribute(name);
		}

		private void MoveToAttributeIndex(int i)
		{
			// The element state is saved only on entry from the element, so stepping between
			// attributes keeps the row's state.
			if (state != State.Attr && state != State.AttrValue)
			{
				elementState = state;
			}
			fieldIndex = i;
			state = State.Attr;
		}

		public override bool MoveToFirstAttribute()
		{
			if (AttributeCount == 0)
			{
				return false;
			}
			MoveToAttributeIndex(0);
			return true;
		}

		public override bool MoveToNextAttribute()
		{
			if (state != State.Attr && state != State.AttrValue)
			{
				return MoveToFirstAttribute();
			}
			// Stops at the last column, leaving the reader on that attribute.
			if (fieldIndex + 1 >= columnNames.Length)
			{
				return false;
			}
			MoveToAttributeIndex(fieldIndex + 1);
			return true;
		}

		public override bool MoveToElement()
		{
			if (state != State.Attr && state != State.AttrValue)
			{
				return false;
			}
			state = elementState;
			return true;
		}

		public override bool ReadAttributeValue()
		{
			if (state == State.Attr)
			{
				// Each attribute has a single text node, so a second call returns false.
				state = State.AttrValue;
				return true;
			}
			return false;
		}

		public override bool EOF
		{
			get { return state == State.Eof; }
		}

		public override ReadState ReadState
		{
			get
			{
				switch (state)
				{
					case State.Initial:
						return ReadState.Initial;
					case State.Eof:
						return ReadState.EndOfFile;
					default:
						return ReadState.Interactive;
				}
			}
		}

		public override void Close()
		{
			// After Close the reader reports end of file; reading ColumnNames would parse the file
			// again.
			records = null;
			state = State.Eof;
		}

		public override string NamespaceURI
		{
			get { return ""; }
		}

		public override string Prefix
		{
			get { return ""; }
		}

		public override bool HasValue
		{
			// False for empty values, including empty cells read as attributes.
			get { return Value.Length > 0; }
		}

		public override string BaseURI
		{
			// The Href path exactly as it was set.
			get { return href; }
		}

		public override XmlNameTable NameTable
		{
			get { return nameTable; }
		}

		public override string LookupNamespace(string prefix)
		{
			return null;
		}

		public override void ResolveEntity()
		{
			throw new InvalidOperationException("A CSV file has no entities.");
		}
		#endregion
	}
}
