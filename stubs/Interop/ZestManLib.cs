// Stand-in for the host ERP's plug-in interfaces (its COM type library): the host creates a
// plug-in that implements IZestawienieWlasne and hands it its data through IZestawienieComDane.
namespace ZestManLib
{
    public interface IZestawienieWlasne
    {
        string Nazwa { get; }
        string Opis { get; }
        int Programy { get; }
        void Wykonaj(IZestawienieComDane pZestawienieComDane);
    }

    public interface IZestawienieComDane
    {
        // The host's open ADO connection (an ADODB.Connection).
        object Connection { get; }
        string PersonelIdentyfikator { get; }
    }
}
