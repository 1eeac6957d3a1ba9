/*
 * Maps a fixed domain to the loopback address in the Windows hosts file, appending the entry only
 * when no uncommented line already lists that domain.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;

namespace SetupHosts
{
    class Program
    {
        static void Main(string[] args)
        {
            string hostsPath = @"C:\Windows\System32\drivers\etc\hosts";
            string currentContent = File.ReadAllText(hostsPath);
            string newDomain = "local.demo-site.example";
            string hostsEntry = $"127.0.0.1 {newDomain}";
            // 既にエントリーが存在しない場合のみ追加
            if (!Regex.IsMatch(currentContent, @"^[^#\n]*\s" + Regex.Escape(newDomain) + @"(\s|#|$)", RegexOptions.Multiline))
            {
                // The leading newline stops the entry from joining the file's last line when that
                // line has no trailing newline.
                File.AppendAllText(hostsPath, Environment.NewLine + hostsEntry);
            }
        }
    }
}
