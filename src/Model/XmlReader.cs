/*
 * Small helpers over XmlDocument: creating a document with a declaration, loading one from a file
 * or a string, and fetching the first element with a given name.
 */
using System;
using System.IO;
using System.Xml;

namespace Model
{
public class XmlReader
{
    /// <summary>
    /// 创建 xml 文档
    /// </summary>
    /// <returns></returns>
    public static XmlDocument Create()
    {
        XmlDocument document = new XmlDocument();
        // Declares version 1.0, utf-8 encoding and standalone yes.
        XmlDeclaration declaration = document.CreateXmlDeclaration("1.0", "utf-8", "yes");
        document.AppendChild(declaration);

        return document;
    }

    /// <summary>
    /// 根据文档路径加载 xml 文档
    /// </summary>
    /// <param name="path">文档路径</param>
    /// <returns></returns>
    public static XmlDocument Load(string path)
    {
        try
        {
            // A missing file returns null without logging; parse errors are logged and also return
            // null.
            if (!File.Exists(path))
            {
                return null;
            }

            var document = new XmlDocument();
            // With no resolver set, external resources the document refers to, such as a DTD, are
            // not fetched.
            document.XmlResolver = null;
            document.Load(path);
            return document;
        }
        catch (Exception e)
        {
            Debuger.LogError(e.ToString());
            return null;
        }
    }

    /// <summary>
    /// 把字符串参数解释为 XML 文档
    /// </summary>
    /// <param name="xml">被解释为 XML 文档的字符串</param>
    /// <returns></returns>
    public static XmlDocument LoadXml(string xml)
    {
        XmlDocument document = new XmlDocument();
        document.XmlResolver = null;
        // Unlike Load, malformed input throws to the caller here.
        document.LoadXml(xml);

        return document;
    }

    #region 节点处理

    public static XmlElement GetElement(XmlNode node, string nodeName)
    {
        // nodeName is used as an XPath relative to node, so a plain name selects the matching
        // direct children.
        XmlNodeList nodes = node.SelectNodes(nodeName);
        if (nodes == null)
        {
            return null;
        }

        for (int i = 0; i < nodes.Count; i++)
        {
            XmlNode child = nodes[i];
            // Returns on the first pass, so only the first match is used.
            return (XmlElement)child;
        }

        return null;
    }

	public static XmlElement GetElement(XmlDocument document, string tagName)
    {
        // Searches the whole document, at any depth.
        var nodeList = document.GetElementsByTagName(tagName);
        for (var i = 0; i < nodeList.Count; i++)
        {
            var node = nodeList[i];
            return (XmlElement)node;
        }
        return null;
    }

	public static string GetElementInnerText(XmlDocument document, string tagName)
	{
		var element = GetElement(document, tagName);
		if (element == null)
		{
			// A missing element gives an empty string rather than null.
			return string.Empty;
		}
		return element.InnerText;
	}

    #endregion
}
}
