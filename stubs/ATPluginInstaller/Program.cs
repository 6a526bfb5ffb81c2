// Stand-in for the home screen's plugin installer ATPluginInstaller.exe (a device program, not
// rebuilt here). "-i FILE" reads FILE from the installer's own folder and prints the plugin that
// it installs and the <position> that it holds.
using System;
using System.IO;
using System.Xml;

namespace ATPluginInstaller
{
    static class Program
    {
        static int Main(string[] args)
        {
            int i = Array.IndexOf(args, "-i");
            if (i < 0 || i + 1 >= args.Length)
            {
                Console.Error.WriteLine("użycie: ATPluginInstaller -i PLIK");
                return 1;
            }
            XmlDocument xd = new XmlDocument();
            // The phone starts it by a path with backslashes, which Mono keeps in the assembly's path.
            string folder = Path.GetDirectoryName(typeof(Program).Assembly.Location.Replace('\\', '/'));
            xd.Load(Path.Combine(folder, args[i + 1]));
            XmlNode nazwa = xd.SelectSingleNode("//name");
            XmlNode pozycja = xd.SelectSingleNode("//position");
            Console.WriteLine("Zainstalowano wtyczkę " + (nazwa == null ? args[i + 1] : nazwa.InnerText) +
                " na pozycji " + (pozycja == null ? "?" : pozycja.InnerText));
            return 0;
        }
    }
}
