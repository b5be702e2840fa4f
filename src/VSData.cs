/*
 * Plain data record that pairs an id and subtitle text with start and end values.
 */
namespace TypingPro
{
	public class VSData
	{
		public int id;
		public float start;
		public float end;
		public string subtitle;

		public VSData(int i, float s, float e, string t)
		{
			this.id = i;
			this.start = s;
			this.end = e;
			this.subtitle = t;
		}
	}
}
