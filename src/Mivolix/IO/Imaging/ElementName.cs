namespace Mivolix.IO.Imaging
{
	/// <summary>
	/// Wraps a single name string, set by the constructor and read-only afterwards.
	/// </summary>
	internal sealed class ElementName
	{
		public ElementName( string name )
		{
			Value = name;
		}

		public string Value { get; private set; }
	}
}
