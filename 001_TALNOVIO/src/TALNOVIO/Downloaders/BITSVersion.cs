namespace TALNOVIO.Downloaders
{
	/// <summary>
	/// BITS versions in ascending order, so versions compare with &lt; and &gt;=. Disabled means no
	/// BITS can be reached.
	/// </summary>
	public enum BITSVersion
	{
		Disabled,
		Version1_0,
		Version1_5,
		Version2_0,
		Version2_5,
		Version3_0_OrHigher
	}
}
