/*
 * Declares the WCF contract that the handhelds call to receive purchase orders. Almost every
 * operation takes and returns a JSON string, so the request and reply fields are fixed by the
 * service code and not by this contract. GenerarPrevioDeRecepcion is the one exception: it takes
 * plain parameters and returns a bool.
 */
using System.ServiceModel;

/// <summary>
/// Contrato del servicio de recepcion de ordenes de compra que consumen las HH.
/// </summary>
[ServiceContract]
public interface IRecepcionOC
{
    [OperationContract]
    string BuscarProveedores(string sFiltroProv);
    [OperationContract]
    string ConsultarProveedor(string Json);
    [OperationContract]
    string RetencionesSinOC(string Json);
    [OperationContract]
    string DespliegaOC(string Json);
    [OperationContract]
    string AgregaArt(string Json);
    [OperationContract]
    string AgregaPrimerArt1(string Json);
    [OperationContract]
    string AgregaArticulo(string Json);
    [OperationContract]
    string ValidaSerial(string Json);
    [OperationContract]
    string BorrarArt(string Json);
    [OperationContract]
    string ValidaStsSerial(string serialActivacion);
    [OperationContract]
    string RetencionRecepcion(string sFolio);
    [OperationContract]
    string FinalizaRecepcion(string sFolio);
    [OperationContract]
    string CancelarRecepcion(string sFolio);
    /// <summary>
    /// Unlike AgregaArticulo, this returns no folio. The tests show it creates a header only for an
    /// order that has none yet, with status 7, and merges repeated order lines of the same article
    /// and unit.
    /// </summary>
    [OperationContract]
    bool GenerarPrevioDeRecepcion(string sOC, string sProv, string sAlm, string sUsr, string deviceID);
    [OperationContract]
    string ListaUnidadesArt(string articulo);
    [OperationContract]
    string ConsultaArticulo(string cod_art, string almacen);
    [OperationContract]
    string ListaAlmacenes();
    [OperationContract]
    string Login(string usuario, string password, string serialActivacion);
    [OperationContract]
    string ConsultasRecepciones_OCRecibidas(string sProv, string dateFilter);
    [OperationContract]
    string ConsultasRecepciones_Recepciones(string sFolioOC, string sProv, string dateFilter);
    [OperationContract]
    string ConsultasRecepciones_Articulos(string sFolio);
    [OperationContract]
    string ConsultasDiferencias_Folios(string sProv, string dateFilter);
    [OperationContract]
    string ConsultasDiferencias_Articulos(string sFolio);
    [OperationContract]
    string ConsultasBackorder_OCPorRecibir(string sProv);
    /// <summary>
    /// The tests pass a JSON array of objects, each with a FOL_OCOM, as a single string.
    /// </summary>
    [OperationContract]
    string ConsultasBackorder_Articulos(string sListaDeFolios);
}
