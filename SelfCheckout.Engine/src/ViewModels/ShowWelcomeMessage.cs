/*
 * The WelcomeMessage node of Config.xml: header, banner and content texts shown when a
 * transaction starts, how long they stay (TimeoutMs, milliseconds) and whether the loyalty card
 * is asked for then (ScanLoyalty).
 */
using System;
using Core.Configuration;
using Core.Configuration.SafeAccess;

namespace SelfCheckout.Engine.ViewModels
{
    public class ShowWelcomeMessage
    {
        public ShowWelcomeMessage(Node node)
        {
            Header = Text(node, "Header");
            Banner = Text(node, "Banner");
            Content = Text(node, "Content");
            TimeoutMs = TimeSpan.FromMilliseconds(node.GetIntOrDefault(n => n["TimeoutMs"], 0));
            ScanLoyalty = node.GetBoolOrDefault(n => n["ScanLoyalty"], false);
        }

        public string Header { get; }

        public string Banner { get; }

        public string Content { get; }

        public TimeSpan TimeoutMs { get; }

        public bool ScanLoyalty { get; }

        private static string Text(Node node, string name)
        {
            return node.HasNode(name) ? node[name].GetString() : null;
        }
    }
}
