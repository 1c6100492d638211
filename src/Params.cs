namespace Params
{
    /// <summary>
    /// A value handed to a tip with UIMgr.ShowTip.
    /// </summary>
    public class Params
    {
        private object mValue;

        public Params(object value)
        {
            mValue = value;
        }

        public int GetInt()
        {
            return System.Convert.ToInt32(mValue);
        }
    }
}
