/*
 * Describes a menu command built around a URL template, and keeps such commands in a dictionary
 * keyed by CommandId. The placeholders {Application}, {Url} and {Session} in CommandUrl decide
 * which context values IsReady requires, and the Menu parameter gives the parent menu path. The
 * collection sets Parent on plain adds and stores independent clones when merging in entries from
 * another collection.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace GarvoFen
{
    public class WebContentCommand
    {
        public ParameterParserLite CommandExecuteParameters;
        public string CommandId = string.Empty;
        public string CommandUrl = string.Empty;
        public WebContentCommandCollection Parent;
        internal ToolStripItem TagOwner;
        public string Text = string.Empty;

        internal WebContentCommand()
        {}

        public WebContentCommand(string CommandId, string CommandUrl, string Text, string CommandExecuteParameters)
        {
            this.CommandId = CommandId;
            this.CommandUrl = CommandUrl;
            this.Text = Text;
            this.CommandExecuteParameters = new ParameterParserLite(CommandExecuteParameters);
        }

        /// <summary>
        /// Rebuilds the parameters from their string form, so the copy gets its own parser; Parent
        /// and TagOwner are not carried over.
        /// </summary>
        internal WebContentCommand Clone()
        {
            return new WebContentCommand(CommandId, CommandUrl, Text, CommandExecuteParameters.ToString());
        }

        /// <summary>
        /// True when every placeholder present in CommandUrl has a non-empty matching argument.
        /// Example: a CommandUrl containing only {Session} is ready for any non-empty
        /// CurrentSessionId, whatever the other two arguments are.
        /// </summary>
        public bool IsReady(string CurrentApplicationName, string CurrentFrameworkURL, string CurrentSessionId)
        {
            return (!RequeridSessionId || (RequeridSessionId && !string.IsNullOrEmpty(CurrentSessionId))) &&
                    (!RequeridApplicationName || (RequeridApplicationName && !string.IsNullOrEmpty(CurrentApplicationName)))
                    && (!RequeridFrameworkUrl || (RequeridFrameworkUrl && !string.IsNullOrEmpty(CurrentFrameworkURL)));
        }

        public string ParentMenuPath
        {
            get
            {
                return CommandExecuteParameters["Menu"];
            }
        }

        public bool RequeridApplicationName
        {
            get { return CommandUrl.IndexOf("{Application}") != -1; }
        }

        public bool RequeridFrameworkUrl
        {
            get { return CommandUrl.IndexOf("{Url}") != -1; }
        }

        public bool RequeridSessionId
        {
            get { return CommandUrl.IndexOf("{Session}") != -1; }
        }
    }

    public class WebContentCommandCollection : Dictionary<string, WebContentCommand>
    {
        /// <summary>
        /// Keys the entry by the command's own CommandId; as with Dictionary.Add, a duplicate id
        /// throws.
        /// </summary>
        public void Add(WebContentCommand Command)
        {
            Add(Command.CommandId, Command);
        }

        public void Add(string CommandId, WebContentCommand Command)
        {
            Command.Parent = this;
            base.Add(CommandId, Command);
        }

        /// <summary>
        /// Inserts or replaces by CommandId with a clone, so a duplicate id overwrites the old
        /// entry instead of throwing, and later changes to cmd's parameters do not reach the stored
        /// entry.
        /// </summary>
        internal void AddUpdateCloneCommand(WebContentCommand cmd)
        {
            this[cmd.CommandId] = cmd.Clone();
        }
        internal void AddUpdateCloneCommandRange(WebContentCommandCollection webContentCommandCollection)
        {
            foreach (var command in webContentCommandCollection.Values)
                AddUpdateCloneCommand(command);
        }
    }
}
