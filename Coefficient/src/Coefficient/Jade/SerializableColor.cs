/*
 * Wraps a Color so XmlSerializer can store it as one text element, converting with the ToColor and
 * ToDelimitedString extensions. It raises ColorChanged when the Color property is set to a
 * different value.
 */
using System;
using System.Drawing;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Coefficient.Jade
{
	[XmlRoot("Color")]
	public class SerializableColor : IXmlSerializable
	{
		#region Constructors

		public SerializableColor()
		{
		}

		public SerializableColor(Color color)
		{
			this.memberColor = color;
		}

		#endregion

		#region Events

		public event EventHandler ColorChanged;
		#endregion

		#region Methods

		protected virtual void OnColorChanged()
		{
			if (this.ColorChanged != null)
			{
				this.ColorChanged(this, EventArgs.Empty);
			}
		}

		#endregion

		#region Properties

		public Color Color
		{
			get
			{
				return this.memberColor;
			}
			set
			{
				// Setting an equal color raises nothing. The constructor and ReadXml write the
				// field directly, so they never raise ColorChanged.
				if (memberColor != value)
				{
					this.memberColor = value;
					this.OnColorChanged();
				}
			}
		}

		public XmlSchema GetSchema()
		{
			return null;
		}

		public void ReadXml(XmlReader reader)
		{
			reader.ReadStartElement();
			memberColor = reader.ReadString().ToColor();
			reader.ReadEndElement();
		}

		public void WriteXml(XmlWriter writer)
		{
			// Writes only the text; the serializer writes the surrounding element that ReadXml
			// steps into.
			writer.WriteString(memberColor.ToDelimitedString(false));
		}

		#endregion

		#region Fields

		Color memberColor;
		#endregion
	}
}
