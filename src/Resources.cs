namespace UFIDA.Retail.Utility
{
    /// <summary>
    /// 资源字符串
    /// </summary>
    internal class UFIDA_Retail_Utility
    {
        /// <summary>
        /// 属性名为空时的提示
        /// </summary>
        internal static readonly string RES_STR_INFO_0030 = "The attribute name must not be empty.";
    }
}
