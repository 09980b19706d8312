namespace FFT
{
    /// <summary>
    /// 高低通类型
    /// </summary>
    public enum HLPassType
    {
        HLBYPASS = 0,
    }
}
