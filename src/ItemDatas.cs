namespace LaUnch
{
	/// <summary>
	/// The items of all keys, saved to and loaded from item.xml by MainForm.
	/// </summary>
	public class ItemDatas
	{
		public Item[] Normal;
		public Item[] Shift;
	}
}
