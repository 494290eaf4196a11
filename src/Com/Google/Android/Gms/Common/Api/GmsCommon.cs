namespace Com.Google.Android.Gms.Common.Api
{
    /// <summary>
    /// Our representation of the Android <code>com.google.android.gms.common.api.Result</code> class.
    /// </summary>
    public interface Result
    {
        /// <summary>
        /// Status of the finished call. Check it before reading any other data from the result.
        /// </summary>
        Status getStatus();
    }

    /// <summary>
    /// Our representation of the Android <code>com.google.android.gms.common.api.ResultCallback</code> class.
    /// </summary>
    public interface ResultCallback<R> where R : Result
    {
        /// <summary>
        /// Receives the result once the pending call completes.
        /// </summary>
        void onResult(R arg_Result_1);
    }
}
