namespace com.bribevex.Common
{
    /// <summary>
    /// 进度回调
    /// </summary>
    public delegate void ProgressDelegate(long fileSize, long processSize);
}
