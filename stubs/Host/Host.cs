// Stands in for the host ERP's plug-in manager, and no more than that: it creates the plug-in from
// its full type name, as the host's COM lookup would, shows its name, and calls Wykonaj with the
// host's data: the company's ADO connection and the user's identifier.
//   mono Host.exe "<ADO connection string, every key ending with ';'>" <user identifier> [plug-in type]
using System;
using ZestManLib;

namespace Host
{
    public class DaneHosta : IZestawienieComDane
    {
        public object Connection { get; set; }
        public string PersonelIdentyfikator { get; set; }
    }

    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            string strTyp = args.Length > 2 ? args[2] : "BlokadaWZ.BlokadaWZ, BlokadaWZ";
            IZestawienieWlasne plugin = (IZestawienieWlasne)Activator.CreateInstance(Type.GetType(strTyp, true));
            Console.WriteLine(plugin.Nazwa);
            DaneHosta dane = new DaneHosta();
            dane.Connection = new ADODB.Connection { ConnectionString = args[0] };
            dane.PersonelIdentyfikator = args[1];
            plugin.Wykonaj(dane);
        }
    }
}
