	/// <summary>
	/// Wraps an array of ad records and prints it as {[a, b]}, or as {[null]} when the array is
	/// null.
	/// </summary>
	public class RecordAds
	{
		public RecordAdsData[] ads;

		public string ToString() {
			string str = "{[";
			if(ads != null) {
				for(int i = 0; i < ads.Length; i++) {
					if(i > 0) {
						str += ", ";
					}
					str += ads[i].ToString();
				}
			}
		else {
				str += "null";
			}
			str += "]}";
			return str;
		}
	}
