// Stand-in for Odin Inspector (Sirenix.OdinInspector): the attributes the scripts carry. The editor's
// inspector is not here; the host presses an inspector button by calling the method that carries it.
using System;

namespace Sirenix.OdinInspector
{
	public enum TitleAlignments
	{
		Centered
	}

	public enum ButtonSizes
	{
		Medium
	}

	public class TitleAttribute : Attribute
	{
		public TitleAttribute(string title, string subtitle, TitleAlignments titleAlignment)
		{
		}
	}

	public class ButtonAttribute : Attribute
	{
		/// <summary>The label the inspector shows on the button.</summary>
		public readonly string Name;

		public ButtonAttribute(string name, ButtonSizes buttonSize) => Name = name;
	}
}
