namespace Mivolix.IO.Imaging
{
	/// <summary>
	/// Carries one integer id, fixed by the constructor.
	/// </summary>
	internal sealed class Reference
	{
		public Reference(int refId)
		{
			ReferenceId = refId;
		}

		public int ReferenceId { get; private set; }
	}
}
