// Stand-in for the host application: the commands that play the part of phones coming, changing
// and going, and of the host's network mode.
namespace Host
{
    using System;
    using System.IO;

    /// <summary>
    /// Runs one command a line:
    /// add|update &lt;connection id&gt; &lt;media&gt; [&lt;product type&gt;|? [&lt;software version&gt; &lt;product code&gt;]],
    /// remove &lt;connection id&gt;, mode &lt;name&gt;. Blank lines and lines starting with # are skipped.
    /// </summary>
    public sealed class HostCommands
    {
        private readonly HostConnectionManager connectionManager;

        private readonly HostApplicationNetworkMode networkMode;

        private readonly TextWriter output;

        public HostCommands(HostConnectionManager connectionManager, HostApplicationNetworkMode networkMode, TextWriter output)
        {
            this.connectionManager = connectionManager;
            this.networkMode = networkMode;
            this.output = output;
        }

        /// <summary>
        /// A bad or unknown line writes a one-line error and changes nothing.
        /// </summary>
        public void Execute(string line)
        {
            string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#", StringComparison.Ordinal))
            {
                return;
            }

            try
            {
                switch (words[0])
                {
                    case "add":
                        this.connectionManager.Add(Word(words, 1), Word(words, 2), Phone(words));
                        break;
                    case "update":
                        this.connectionManager.Update(Word(words, 1), Word(words, 2), Phone(words));
                        break;
                    case "remove":
                        this.connectionManager.Remove(Word(words, 1));
                        break;
                    case "mode":
                        this.output.WriteLine("Network mode: {0}", Word(words, 1));
                        this.networkMode.ChangeMode();
                        break;
                    default:
                        throw new ArgumentException("unknown command");
                }
            }
            catch (ArgumentException exception)
            {
                this.output.WriteLine("Bad command '{0}': {1}", line.Trim(), exception.Message);
            }
        }

        private static string Word(string[] words, int index)
        {
            if (index >= words.Length)
            {
                throw new ArgumentException("too few words");
            }

            return words[index];
        }

        private static SimulatedPhone Phone(string[] words)
        {
            if (words.Length == 3)
            {
                return null;
            }

            if (words.Length == 4 && words[3] == "?")
            {
                return new SimulatedPhone(string.Empty, "-", string.Empty);
            }

            if (words.Length == 6)
            {
                return new SimulatedPhone(words[3] == "?" ? string.Empty : words[3], words[4], words[5]);
            }

            throw new ArgumentException("a phone needs a product type (or ?), a software version and a product code");
        }
    }
}
