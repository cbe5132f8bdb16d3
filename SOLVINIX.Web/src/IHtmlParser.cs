namespace SOLVINIX.Web
{
    /// <summary>
    /// HTML 内容分析类的接口
    /// </summary>
    internal interface IHtmlParser
    {
        /// <summary>
        /// 从HTML文本中分析下一个内容
        /// </summary>
        /// <returns>分析得到的内容</returns>
        HtmlContent GetNextContent();
    }
}
