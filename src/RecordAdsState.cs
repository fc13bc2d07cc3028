/*
 * Keeps one ad's click flag and a UTC file-time stamp, printed with the minute and second parts of
 * the time elapsed since.
 */
using System;
public class RecordAdsState
{
	public string ads_id;
	public bool clicked;
	public long date;
	
	public string ToString() {
		DateTime now = DateTime.FromFileTimeUtc (date);
		TimeSpan span = DateTime.UtcNow - now;
		return "{ads_id=" + ads_id + ", clicked=" + clicked + ", date=" + now + ", mins=" + span.Minutes + ", secs=" + span.Seconds + "}";
	}
}
