/*
 * Marks a method with an optional display name and a ButtonMode. Only the parameterless
 * constructor leaves the name null and the mode at the enum's zero value, while naming the button
 * alone selects AlwaysEnabled.
 */
using System;

namespace VelraVel.Common.Attributes.Runtime {

	[AttributeUsage(AttributeTargets.Method)]
	public sealed class ButtonAttribute : Attribute {
		readonly string _name;

		readonly ButtonMode _mode;

		public ButtonAttribute() { }

		public ButtonAttribute(string name) : this(name, ButtonMode.AlwaysEnabled) { }

		public ButtonAttribute(ButtonMode mode) : this(null, mode) { }

		public ButtonAttribute(string name, ButtonMode mode) { _name = name; _mode = mode; }

		public string Name => _name;

		public ButtonMode Mode => _mode;
	}
}
