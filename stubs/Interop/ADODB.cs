// Stand-in for ADO's ADODB.Connection (the COM type library is not served here): the host hands
// its open company connection over as this object, and the plug-in reads only its connection string.
namespace ADODB
{
    public class Connection
    {
        public string ConnectionString { get; set; }
    }
}
