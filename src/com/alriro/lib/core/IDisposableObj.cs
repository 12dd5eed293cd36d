namespace com.alriro.lib.core
{
	public interface IDisposableObj
	{
		/// <summary>
		/// Returns true when the object has been Dispose
		/// </summary>
		/// <value>
		///     <c>true</c> if this instance is disposed; otherwise, <c>false</c>.
		/// </value>
        bool IsDisposed { get; }
        /// <summary>
        /// After this call IsDisposed should report true.
        /// </summary>
        void Dispose();
    }

}
