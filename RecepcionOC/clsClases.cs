/*
 * Holds nested data containers that have only auto-properties and no logic. Most response types
 * pair an int Estatus and a string Mensaje with a payload, either one object or a List of row
 * classes. Row classes carry every value as a string, quantities and costs included, so any
 * arithmetic or comparison needs parsing by the code that fills or reads them. clsUnidades is
 * reused as the unit inside article rows here and in clsProveedores.
 */
using System.Collections.Generic;

/// <summary>
/// Summary description for clsClases
/// </summary>
public class clsClases
{
	/// <summary>
	/// Holds no state; the nested types are created directly, e.g. new clsClases.clsUnidades().
	/// </summary>
	public clsClases()
	{
	}
    /// <summary>
    /// Every property starts at its default: Estatus 0 and Mensaje and Lista null, as with all List
    /// properties in these classes, until the code building the response assigns them.
    /// </summary>
    public class clsListaUnidades
    {
        public int Estatus { get; set; }
        public string Mensaje { get; set; }
        public List<clsUnidades> Lista { get; set; }
    }
    /// <summary>
     /// Data Class
     /// </summary>
    public class  clsUnidades
    {
        public string cod_und {get;set;}
        public string desc {get;set;}
        /// <summary>
        /// equivalencia is text; nothing here converts it to a number.
        /// </summary>
        public string equivalencia {get;set;}

    }
    /// <summary>
    /// Has the same four properties as clsProveedores.clsListaOCDetalle, but the two are separate
    /// types, so an instance of one cannot be assigned where the other is expected.
    /// </summary>
    public class clsListaOCDetalle
    {
        public string COD1_ART { get; set; }
        public string DES1_ART { get; set; }
        public string CAN_ART { get; set; }
        public clsUnidades UNIDAD { get; set; }


    }
    /// <summary>
     /// Data Class
     /// </summary>
    public class clsArticulo
    {
        public int Estatus { get; set; }
        public string Mensaje { get; set; }
        /// <summary>
        /// Wraps a single article, not a list.
        /// </summary>
        public clsArt Articulo { get; set; }
    }
    /// <summary>
     /// Data Class
     /// </summary>
    public class clsArt
    {
        public string COD1_ART { get; set; }
        public string DES1_ART { get; set; }
        public clsUnidades UNIDAD { get; set; }
    }
    /// <summary>
     /// Clase para verificar si un Usuario existe y esta activo, tambien mostrar Pantallas
     /// de acceso
     /// </summary>
    public class clsVerificausaurio
    {
        public int Estatus { get; set; }
        public string Mensaje { get; set; }
        /// <summary>
        /// Usuario nests clsDatosUsuarios, which nests clsTipoUsuarios, so a filled response is
        /// three objects deep.
        /// </summary>
        public clsDatosUsuarios Usuario { get; set; }
    }
    /// <summary>
     /// Registro de la tabla SAB_USUARIOS
     /// </summary>
    public class clsDatosUsuarios
    {
        public string Nombre { get; set; }
        public clsTipoUsuarios Tipo { get; set; }
        /// <summary>
        /// The two permission flags default to false until set.
        /// </summary>
        public bool AutorizarCompa { get; set; }
        public bool AutorizarCancelacion { get; set; }
    }
    /// <summary>
     /// Datos de tipo qde usuario
     /// </summary>
    public class clsTipoUsuarios
    {
        public string Id { get; set; }
        public string Descripcion { get; set; }
    }
    /// <summary>
     /// respuesta con Lista detalle
     /// </summary>
    public class clsLista
    {
        public int Estatus { get; set; }
        public string Mensaje { get; set; }
        /// <summary>
        /// Despite the list-style class name, Almacenes holds one clsDatosAlmacen, not a
        /// collection.
        /// </summary>
        public clsDatosAlmacen Almacenes { get; set; }
    }
    /// <summary>
     /// Datos del almacen
     /// </summary>
    public class clsDatosAlmacen
    {
        public string Nombre { get; set; }
        public string Id { get; set; }
    }
    public class clsIdsPreviosExistnte
    {
        public string Previo { get; set; }
        public string OC { get; set; }
    }

    public class clsRespValidaSerie
    {
        public string Codigo { get; set; }
        public string Mensaje { get; set; }
    }

    /// <summary>
    /// Estatus here is a string, unlike the int Estatus of the list responses, and Codigo is also
    /// text.
    /// </summary>
    public class clsRespValidaSts
    {
        public string Codigo { get; set; }
        public string Mensaje { get; set; }
        public string Serial { get; set; }
        public string NombreModulo { get; set; }
        public string Estatus  { get; set; }
        public string NombreEstatus { get; set; }
    }

    /// <summary>
    /// A status and message with no payload.
    /// </summary>
    public class clsRespuesta
    {
        public int Estatus { get; set; }
        public string Mensaje { get; set; }
    }
    public class clsSerialActivacion
    {
        public string SerialActivacion { get; set; }
        public string Serie { get; set; }
    }
    public class clsLoginSerialActivacion
    {
        public string SerialActivacion { get; set; }
    }
    /// <summary>
    /// Puts OC values and previo values side by side: UND_OC, CANT_OC and COSTO_OC against
    /// UND_PREV, CANT_PREV and COSTO_PREV, plus COD_UNDART. All of them are strings.
    /// </summary>
    public class clsDatosParaGuardar
    {
        public string COD_UNDART { get; set; }
        public string UND_OC { get; set; }
        public string CANT_OC { get; set; }
        public string COSTO_OC { get; set; }
        public string UND_PREV { get; set; }
        public string CANT_PREV { get; set; }
        public string COSTO_PREV { get; set; }
    }
    public class clsListaOCRecibidas
    {
        public int Estatus { get; set; }
        public string Mensaje { get; set; }
        public List<ListaOCRecibidas> Lista { get; set; }
    }
    public class ListaOCRecibidas
    {
        public string REF_OC { get; set; }
    }
    public class clsListaRecepciones
    {
        public int Estatus { get; set; }
        public string Mensaje { get; set; }
        public List<ListaRecepciones> Lista { get; set; }
    }
    public class ListaRecepciones
    {
        /// <summary>
        /// Each row is one reception, keyed by ID_HH and FOLIO, with its end time, COD_ALM and TIPO
        /// as text.
        /// </summary>
        public string ID_HH { get; set; }
        public string FOLIO { get; set; }
        public string HORA_FIN { get; set; }
        public string COD_ALM { get; set; }
        public string TIPO { get; set; }
    }
    public class clsListaRecepcionesArt
    {
        public int Estatus { get; set; }
        public string Mensaje { get; set; }
        public List<ListaRecepcionesArt> Lista { get; set; }
    }
    public class ListaRecepcionesArt
    {
        public string COD1_ART { get; set; }
        public string DES1_ART { get; set; }
        public string UND_PREV { get; set; }
        public string CANT_PREV { get; set; }
    }
    public class clsListaFolio
    {
        public int Estatus { get; set; }
        public string Mensaje { get; set; }
        public List<ListaFolio> Lista { get; set; }
    }
    public class ListaFolio
    {
        public string FOLIO { get; set; }
    }
    public class clsListaDiferenciasArticulos
    {
        public int Estatus { get; set; }
        public string Mensaje { get; set; }
        public List<ListaDiferenciasArticulos> Lista { get; set; }
    }
    public class ListaDiferenciasArticulos
    {
        public string COD1_ART { get; set; }
        public string DES1_ART { get; set; }
        public string UND_OC { get; set; }
        public string CANT_OC { get; set; }
        public string CANT_PREV { get; set; }
        /// <summary>
        /// CANT_DIFF sits next to CANT_OC and CANT_PREV as text; nothing in this class computes it.
        /// </summary>
        public string CANT_DIFF { get; set; }
    }
    public class clsListaBackorderOCPorRecibir
    {
        public int Estatus { get; set; }
        public string Mensaje { get; set; }
        public List<ListaBackorderOCPorRecibir> Lista { get; set; }
    }
    public class ListaBackorderOCPorRecibir
    {
        public string FOL_OCOM { get; set; }
    }
    public class clsListaBackorderArticulos
    {
        public int Estatus { get; set; }
        public string Mensaje { get; set; }
        public List<ListaBackorderArticulos> Lista { get; set; }
    }
    public class ListaBackorderArticulos
    {
        public string COD1_ART { get; set; }
        public string DES1_ART { get; set; }
        public string COD_UND { get; set; }
        public string BACKORDER { get; set; }
        /// <summary>
        /// Each article row carries its own Detalle list under one BACKORDER value, with one entry
        /// per FOLIO giving CANT_PREV, FECHA and COD_ALM.
        /// </summary>
        public List<ListaBackorderArticulosDetalle> Detalle { get; set; }
    }
    public class ListaBackorderArticulosDetalle
    {
            public string FOLIO {get;set;}
            public string CANT_PREV {get;set;}
            public string FECHA {get;set;}
            public string COD_ALM {get;set;}
    }
    public class clsListaBackorderCantidadesEnPrevios
    {
        public int Estatus { get; set; }
        public string Mensaje { get; set; }
        /// <summary>
        /// Uses ListaBackorderArticulos, the same item type as clsListaBackorderArticulos, rather
        /// than ListaBackorderCantidadesEnPrevios.
        /// </summary>
        public List<ListaBackorderArticulos> Lista { get; set; }
    }
    /// <summary>
    /// Holds an article code with its previo unit and quantity, all as text.
    /// </summary>
    public class ListaBackorderCantidadesEnPrevios
    {
        public string COD1_ART { get; set; }
        public string UND_PREV { get; set; }
        public string CANT_PREV { get; set; }

    }
}
