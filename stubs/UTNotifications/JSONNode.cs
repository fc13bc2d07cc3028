// Stand-in for UT Notifications' JSONNode (its SimpleJSON parser), not the original: Parse hands the text
// on to System.Text.Json and the node reads the parsed value.
using System.Globalization;
using System.Text.Json;

namespace UTNotifications
{
	public class JSONNode
	{
		readonly JsonElement element;

		JSONNode(JsonElement element) { this.element = element; }

		public static JSONNode Parse(string aJSON)
		{
			using (JsonDocument doc = JsonDocument.Parse(aJSON)) return new JSONNode(doc.RootElement.Clone());
		}

		// Child of an object by key; null when absent or when this is not an object.
		public JSONNode this[string aKey]
		{
			get {
				JsonElement child;
				return element.ValueKind == JsonValueKind.Object && element.TryGetProperty(aKey, out child) ? new JSONNode(child) : null;
			}
		}

		// Element of an array by index; null when out of range or when this is not an array.
		public JSONNode this[int aIndex]
		{
			get {
				return element.ValueKind == JsonValueKind.Array && aIndex >= 0 && aIndex < element.GetArrayLength()
					? new JSONNode(element[aIndex]) : null;
			}
		}

		public int Count
		{
			get {
				switch (element.ValueKind) {
					case JsonValueKind.Array: return element.GetArrayLength();
					case JsonValueKind.Object: int n = 0; foreach (var p in element.EnumerateObject()) n++; return n;
					default: return 0;
				}
			}
		}

		// The value as text: a string's content, a number's or bool's literal, else the JSON text.
		public string Value
		{
			get {
				switch (element.ValueKind) {
					case JsonValueKind.String: return element.GetString();
					case JsonValueKind.Null: return "";
					default: return element.GetRawText();
				}
			}
		}

		public int AsInt { get { double d; return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? (int)d : 0; } }

		public override string ToString() { return element.GetRawText(); }
	}
}
