// Stand-in for the Windows toast host, which these machines lack, and for the parts of
// Microsoft.Toolkit.Uwp.Notifications that CES calls: a shown toast prints each of its texts
// on its own line to standard output.
using System;
using System.Collections.Generic;
using System.Xml;

namespace Microsoft.Toolkit.Uwp.Notifications
{
    /// <summary>
    /// Texts flow from the builder into toast/visual/binding/text XML, which Show reads back; here
    /// that XML is a System.Xml.XmlDocument, not the Windows.Data.Xml.Dom.XmlDocument the real
    /// types use.
    /// </summary>
    public class ToastContentBuilder
    {
        private readonly List<string> texts = new List<string>();

        public ToastContentBuilder AddText(string text)
        {
            texts.Add(text);
            return this;
        }

        public ToastContent GetToastContent() => new ToastContent(texts);
    }

    public class ToastContent
    {
        private readonly List<string> texts;

        public ToastContent(List<string> texts) => this.texts = texts;

        public XmlDocument GetXml()
        {
            var xml = new XmlDocument();
            var binding = xml.AppendChild(xml.CreateElement("toast"))
                .AppendChild(xml.CreateElement("visual"))
                .AppendChild(xml.CreateElement("binding"));
            foreach (string text in texts)
            {
                binding.AppendChild(xml.CreateElement("text")).InnerText = text;
            }
            return xml;
        }
    }

    public static class ToastNotificationManagerCompat
    {
        public static Windows.UI.Notifications.ToastNotifier CreateToastNotifier() => new Windows.UI.Notifications.ToastNotifier();
    }
}

namespace Windows.UI.Notifications
{
    public class ToastNotification
    {
        public ToastNotification(XmlDocument content) => Content = content;

        public XmlDocument Content { get; }
    }

    public class ToastNotifier
    {
        public void Show(ToastNotification toast)
        {
            foreach (XmlNode text in toast.Content.GetElementsByTagName("text"))
            {
                Console.WriteLine(text.InnerText);
            }
        }
    }
}
