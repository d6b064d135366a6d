namespace SharpBits.Base
{
    /// <summary>
    /// The failure code of a job call. Calls that succeed return null instead of an instance.
    /// </summary>
    public class HRESULT
    {
        private int value;

        internal HRESULT(int value)
        {
            this.value = value;
        }
    }
}
