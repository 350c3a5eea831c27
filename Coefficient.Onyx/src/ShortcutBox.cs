/*
 * Provides a bordered panel that records a keyboard shortcut from key presses and paints it as
 * readable text beside a focus bullet. Each key press goes through the Shortcut setter, which
 * normalizes it with EnsureValidKeys and raises ShortcutChanged and repaints only when the value
 * changes. The static helpers split a Keys value into flag parts, rebuild it, and convert between
 * Keys and strings like "Control + Shift + 1" using two mirrored tables filled in the static
 * constructor.
 */
namespace Coefficient.Onyx
{
	using System;
	using Properties;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	[Designer(typeof(ShortcutBoxDesigner))]
	public class ShortcutBox : BorderedPanel
	{
		#region Events

		public event EventHandler ShortcutChanged;

		/// <summary>
		/// Raises ShortcutChanged with empty args; only the Shortcut setter calls it, after the new
		/// value is stored.
		/// </summary>
		protected virtual void OnShortcutChanged()
		{
			if (this.ShortcutChanged != null)
			{
				this.ShortcutChanged.Invoke(this, EventArgs.Empty);
			}
		}
		#endregion

		#region Properties

		[DefaultValue(Keys.None)]
		[Category("Appearance")]
		[Browsable(true)]
		[System.ComponentModel.Description("The shortcut to display/edit in the ShortcutBox")]
		public Keys Shortcut
		{
			get
			{
				return this.memberShortcut;
			}
			set
			{
				// Normalizing before comparing means a press that reduces to the current value,
				// such as a bare modifier giving Keys.None again, raises no event and no repaint.
				value = EnsureValidKeys(value);
				if (this.memberShortcut != value)
				{
					this.memberShortcut = value;

					this.OnShortcutChanged();

					this.Refresh();
				}
			}
		}

		/// <summary>
		/// Redeclared so the designer treats true as the default, matching the constructor, which
		/// sets TabStop to true.
		/// </summary>
		[DefaultValue(true)]
		public new bool TabStop
		{
			get
			{
				return base.TabStop;
			}
			set
			{
				base.TabStop = value;
			}
		}

		#endregion

		#region Events

		/// <summary>
		/// Focus switches the bullet image and border color, and Refresh shows both at once;
		/// OnLostFocus undoes it.
		/// </summary>
		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);

			this.hasFocus = true;
			this.PixelBorderColor = SystemColors.ControlDarkDark;
			this.Refresh();
		}

		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);

			this.hasFocus = false;
			this.PixelBorderColor = SystemColors.ControlDark;
			this.Refresh();
		}

		/// <summary>
		/// Clicking takes focus so the next key press reaches OnKeyDown.
		/// </summary>
		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);

			this.Focus();
		}

		/// <summary>
		/// KeyData carries the modifier flags, so Control+S arrives as one value; pressing Control
		/// alone arrives as ControlKey plus Control and the setter reduces it to None.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);

			this.Shortcut = e.KeyData;
		}

		protected override void OnPaintInner(PaintEventArgs e, Rectangle area)
		{
			base.OnPaintInner(e, area);

			Image bulletImage = hasFocus ? this.bulletOn : this.bulletOff;

			int bulletX = area.X + 2;
			// Centers the bullet vertically with integer division; a 20-pixel area and 8-pixel
			// bullet give 10 - 4 = 6.
			int bulletY = area.Y + (area.Height / 2 - bulletImage.Height / 2);
			e.Graphics.DrawImage(bulletImage, new Rectangle(bulletX, bulletY, bulletImage.Width, bulletImage.Height));

			using (StringFormat stringFormat = new StringFormat())
			using (SolidBrush brush = new SolidBrush(this.ForeColor))
			{
				stringFormat.Alignment = StringAlignment.Near;
				stringFormat.LineAlignment = StringAlignment.Center;
				// Moves the left edge past the bullet by the same amount the width shrinks, so the
				// text's right edge stays where it was.
				area.X = area.X + bulletImage.Width + bulletX;
				area.Width = area.Width - (bulletImage.Width + bulletX);
				e.Graphics.DrawString(KeysToHumanString(this.Shortcut), this.Font, brush, area, stringFormat);
			}
		}

		#endregion
	
		/// <summary>
		/// Bullet images are loaded from resources in the constructor; hasFocus picks which one
		/// OnPaintInner draws.
		/// </summary>
		private Image bulletOff;
		private Image bulletOn;
		private bool hasFocus;
		private IContainer components;

		public ShortcutBox()
		{
			this.bulletOff = Resources.BulletGrey;
			this.bulletOn = Resources.BulletGreen;

			this.InitializeComponent();

			this.BorderStyle = BorderedPanelBorderStyle.PixelBorder;

			// Selectable with ContainerControl off lets the box itself take focus and receive key
			// events, while the user-paint and double-buffer styles let OnPaintInner draw
			// everything in one buffered pass.
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			this.SetStyle(ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.ContainerControl, false);
			this.SetStyle(ControlStyles.Selectable, true);

			this.TabStop = true;
		}

		/// <summary>
		/// Splits *any* combination of Keys into individual Key enums.
		/// </summary>
		public static List<Keys> SplitKeys(Keys keys)
		{
			List<Keys> results = new List<Keys>();
			// Keys is a flags enum, so ToString lists the set members as comma-separated names,
			// such as S and Control for Control|S; each name is parsed back and kept only when all
			// its bits are in the input. Keys.None yields a one-item list holding None.
			string[] individualKeyNames = keys.ToString().Split(new string[] { ", " }, StringSplitOptions.RemoveEmptyEntries);
			if (individualKeyNames != null && individualKeyNames.Length > 0)
			{
				Keys key;
				foreach (string individualKeyName in individualKeyNames)
				{
					key = (Keys)Enum.Parse(typeof(Keys), individualKeyName.Trim());
					if ((keys & key) == key)
						results.Add(key);
				}
			}
			return results;
		}

		public static Keys JoinKeys(List<Keys> keys)
		{
			// ORs every item into None, so an empty list gives Keys.None.
			Keys result = Keys.None;
			foreach (Keys key in keys)
			{
				result = result | key;
			}
			return result;
		}

		/// <summary>
		/// Lookup tables for keys whose enum names differ from the typed character; each entry in
		/// one needs its reverse in the other for strings to round-trip.
		/// </summary>
		private static Dictionary<Keys, string> humanTo = new Dictionary<Keys, string>();
		private static Dictionary<string, Keys> humanFrom = new Dictionary<string, Keys>();

		static ShortcutBox()
		{
			humanTo.Add(Keys.D0, "0");
			humanTo.Add(Keys.D1, "1");
			humanTo.Add(Keys.D2, "2");
			humanTo.Add(Keys.D3, "3");
			humanTo.Add(Keys.D4, "4");
			humanTo.Add(Keys.D5, "5");
			humanTo.Add(Keys.D6, "6");
			humanTo.Add(Keys.D7, "7");
			humanTo.Add(Keys.D8, "8");
			humanTo.Add(Keys.D9, "9");
			humanTo.Add(Keys.OemMinus, "-");
			// Oemplus is shown as "Plus" because strings are joined with " + " and parsed by
			// splitting on '+', so a literal plus would be split apart.
			humanTo.Add(Keys.Oemplus, "Plus");
			humanTo.Add(Keys.OemPeriod, ".");
			humanTo.Add(Keys.Divide, "/");
			humanTo.Add(Keys.OemQuestion, "?");
			humanTo.Add(Keys.Oem8, "¬");
			humanTo.Add(Keys.OemSemicolon, ";");
			humanTo.Add(Keys.OemPipe, "|");
			humanTo.Add(Keys.Oemcomma, ",");
			humanTo.Add(Keys.OemBackslash, "\\");
			humanTo.Add(Keys.OemOpenBrackets, "[");
			humanTo.Add(Keys.OemCloseBrackets, "]");
			humanTo.Add(Keys.Multiply, "*");
			humanTo.Add(Keys.Oemtilde, "'");

			humanFrom.Add("0", Keys.D0);
			humanFrom.Add("1", Keys.D1);
			humanFrom.Add("2", Keys.D2);
			humanFrom.Add("3", Keys.D3);
			humanFrom.Add("4", Keys.D4);
			humanFrom.Add("5", Keys.D5);
			humanFrom.Add("6", Keys.D6);
			humanFrom.Add("7", Keys.D7);
			humanFrom.Add("8", Keys.D8);
			humanFrom.Add("9", Keys.D9);
			humanFrom.Add("-", Keys.OemMinus);
			humanFrom.Add("Plus", Keys.Oemplus); 
			humanFrom.Add(".", Keys.OemPeriod);
			humanFrom.Add("/", Keys.Divide);
			humanFrom.Add("?", Keys.OemQuestion);
			humanFrom.Add("¬", Keys.Oem8);
			humanFrom.Add(";", Keys.OemSemicolon);
			humanFrom.Add("|", Keys.OemPipe);
			humanFrom.Add(",", Keys.Oemcomma);
			humanFrom.Add("\\", Keys.OemBackslash);
			humanFrom.Add("[", Keys.OemOpenBrackets);
			humanFrom.Add("]", Keys.OemCloseBrackets);
			humanFrom.Add("*", Keys.Multiply);
			humanFrom.Add("'", Keys.Oemtilde);
		}

		public static string KeysToHumanString(Keys keys)
		{
			Jade.StringCollection result = new Jade.StringCollection();
			List<Keys> all = SplitKeys(keys);
			// Modifiers come first in Control, Alt, Shift order, then the other keys in SplitKeys
			// order, mapped through humanTo or shown by enum name; Control|Shift|D1 gives "Control
			// + Shift + 1".
			if (all.Contains(Keys.Control))
			{
				all.Remove(Keys.Control);
				result.Add(Keys.Control.ToString());
			}
			if (all.Contains(Keys.Alt))
			{
				all.Remove(Keys.Alt);
				result.Add(Keys.Alt.ToString());
			}
			if (all.Contains(Keys.Shift))
			{
				all.Remove(Keys.Shift);
				result.Add(Keys.Shift.ToString());
			}
			foreach (Keys key in all)
			{
				if (humanTo.ContainsKey(key))
				{
					result.Add(humanTo[key]);
				}
				else
				{
					result.Add(key.ToString());
				}
			}
			return result.Join(" + ");
		}

		public static Keys HumanStringToKeys(string keys)
		{
			Keys result = Keys.None;

			// Reverses KeysToHumanString: each trimmed part is looked up in humanFrom first,
			// otherwise parsed as an enum name, then OR-ed in; a part that is neither makes
			// Enum.Parse throw.
			string[] keyStrings = keys.Split('+');
			if (keyStrings.Available() == true && keyStrings.Length > 0)
			{
				string keyName;
				foreach (string keyString in keyStrings)
				{
					keyName = keyString.Trim();
					if (humanFrom.ContainsKey(keyName))
					{
						result = result | humanFrom[keyName];
					}
					else
					{
						result = result | (Keys)Enum.Parse(typeof(Keys), keyName);
					}
				}
			}
			return result;
		}

		private Keys memberShortcut = Keys.None;

		public static Keys EnsureValidKeys(Keys keys)
		{
			// Build a list of invalid keys and remove them.
			List<Keys> all = SplitKeys(keys);
			// Removing modifier key codes such as ControlKey and ShiftKey, arrows, Return and the
			// others listed leaves only keys that may form a shortcut.
			List<Keys> invalidKeys = new List<Keys>() { Keys.LControlKey, Keys.RControlKey, Keys.ControlKey, Keys.LShiftKey, Keys.RShiftKey, Keys.ShiftKey, Keys.RMenu, Keys.LMenu, Keys.LWin, Keys.RWin, Keys.Left, Keys.Right, Keys.Up, Keys.Down, Keys.Crsel, Keys.EraseEof, Keys.Exsel, Keys.FinalMode, Keys.KanaMode, Keys.IMEAccept, Keys.IMEAccept, Keys.IMEConvert, Keys.IMEModeChange, Keys.IMENonconvert, Keys.JunjaMode, Keys.KanaMode, Keys.HanjaMode, Keys.KanaMode, Keys.KeyCode, Keys.LaunchApplication1, Keys.LaunchApplication2, Keys.LineFeed, Keys.Menu, Keys.Modifiers, Keys.NoName, Keys.XButton1, Keys.XButton2, Keys.OemQuotes, Keys.Return, Keys.Return };
			all.RemoveAll(key => invalidKeys.Contains(key));

			// Build a list of the modifiers (Control, Alt, and Shift) and remove them.
			List<Keys> modifiers = new List<Keys>() { Keys.Control, Keys.Alt, Keys.Shift };
			List<Keys> notModifiers = new List<Keys>(all);
			notModifiers.RemoveAll(key => modifiers.Contains(key));

			// If there's nothing left except for the modifiers, then the only valid option is to use no shortcut at all.
			if (notModifiers.Count == 0)
			{
				// A shortcut needs at least one non-modifier key, so Control|Shift alone becomes
				// None, while Control|S is kept.
				return Keys.None;
			}

			// Otherwise, just return what was left over.
			return ShortcutBox.JoinKeys(all);
		}

		protected override void Dispose(bool disposing)
		{
			// Disposes the designer container before the base panel releases its own resources.
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Sets only the name and a 226 by 53 starting size inside a suspended layout.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// ShortcutBox
			// 
			this.Name = "ShortcutBox";
			this.Size = new System.Drawing.Size(226, 53);
			this.ResumeLayout(false);

		}

		#endregion
	}
}
