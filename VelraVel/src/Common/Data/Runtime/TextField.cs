/*
 * Wraps a UI Graphic so callers can read and write text, font size and color whether or not the
 * graphic is a legacy Text. A cached Text reference takes the direct path, and other graphics are
 * reached by reflecting on public properties named text and fontSize on their runtime type.
 * Equality and hashing depend only on the wrapped graphic, and a wrapper holding no graphic
 * compares equal to null.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace VelraVel.Common.Data.Runtime {
	[System.Serializable]
	public class TextField {
		[SerializeField, HideInInspector]
		Text _text;

		[SerializeField]
		Graphic _textAsset;


		public TextField() {
		}

		public TextField(Graphic textAsset) {
			_textAsset = textAsset;
			// The as-cast leaves _text null for non-Text graphics, which sends them down the
			// reflection path in every accessor.
			_text = textAsset as Text;
		}

		public float fontSize {
			get {
				// Unity's bool conversion is false for a missing or destroyed Text, so the wrapper
				// falls through to the graphic checks below.
				if (_text)
					return _text.fontSize;
				if (_textAsset == null) {
					return 0f;
				}
				// Other graphics, and a Text whose cache is empty after deserialization, must expose a
				// public numeric property named fontSize.
				var prop = _textAsset.GetType().GetProperty("fontSize");
				return System.Convert.ToSingle(prop.GetValue(_textAsset, null));
			}
			set {
				if (_textAsset == null) {
					return;
				}
				if (_text != null) {
					// Text.fontSize is an int, so the cast truncates: 14.9 becomes 14.
					_text.fontSize = (int) value;
					return;
				}

				var prop = _textAsset.GetType().GetProperty("fontSize");
				// An int property receives the truncated value (12.7 becomes 12), while any other
				// property type receives the float unchanged.
				prop.SetValue(_textAsset, prop.PropertyType == typeof(int) ? (object) (int) value : value, null);
			}
		}

		public string text {
			get {
				if (_text)
					return _text.text;

				if (_textAsset == null) {
					return null;
				}

				var prop = _textAsset.GetType().GetProperty("text");
				return prop.GetValue(_textAsset, null) as string;
			}
			set {
				if (_textAsset == null) {
					return;
				}
				if (_text != null) {
					_text.text = value;
					return;
				}

				var prop = _textAsset.GetType().GetProperty("text");
				prop.SetValue(_textAsset, value, null);
			}
		}

		public Color color {
			get => _textAsset != null ? _textAsset.color : default(Color);
			set {
				if (_textAsset != null)
					_textAsset.color = value;
			}
		}

		public GameObject gameObject => _textAsset != null ? _textAsset.gameObject : null;


		public static implicit operator Text(TextField textField) {
			// Yields null when the wrapper was built around a graphic that is not a Text.
			return textField._text;
		}


		public static implicit operator TextField(Text text) {
			return new TextField(text);
		}

		public bool Equals(TextField other) {
			// An empty wrapper counts as equal to null, which keeps this in line with the ==
			// operator below.
			if (ReferenceEquals(null, other)) return _textAsset == null;
			if (ReferenceEquals(this, other)) return true;
			return Equals(_textAsset, other._textAsset);
		}

		public override bool Equals(object obj) {
			if (ReferenceEquals(null, obj)) return _textAsset == null;
			if (ReferenceEquals(this, obj)) return true;
			return obj.GetType() == GetType() && Equals((TextField) obj);
		}

		public override int GetHashCode() {
			// Hashing the graphic keeps the hash consistent with Equals, which compares only
			// _textAsset.
			return _textAsset != null ? _textAsset.GetHashCode() : 0;
		}

		public static bool operator ==(TextField left, TextField right) {
			if (!ReferenceEquals(left, null)) return left.Equals(right);
			// With left null, the comparison is handed to right, so a right that holds no graphic
			// still equals null.
			if (!ReferenceEquals(right, null)) return right.Equals(null);
			return true;
		}

		public static bool operator !=(TextField left, TextField right) {
			return !(left == right);
		}

		public static TextField GetTextFieldComponent(GameObject go) {
			if (go == null)
				return null;
			var text = go.GetComponent<Graphic>();
			// A GameObject with no Graphic still returns a wrapper around null, and that wrapper
			// compares equal to null.
			return new TextField(text);
		}
	}
}
