using System;
using System.Collections.Generic;

/// <summary>
/// Descripción breve de clsProveedores
/// </summary>
public class clsProveedores
{
    public clsProveedores()
    {
    }
    /// <summary>
    /// Datos principales de la funcion:
    /// Estatus: -7 son falta de información u otros errores.
    ///          6 el proveedor no existe
    ///          7 no se encuentra la orden de compra con esas caracteristicas
    ///          0 respuesta satisfactoria
    /// Mensaje: Mensaje regresado por la función
    /// </summary>
    public class clsProvedor
    {
        public int Estatus { get; set; }
        public string Mensaje { get; set; }
        public bool Complemento {get;set;}
        public List<clsListaOC> Lista { get; set; }
        /// <summary>
        /// clsListaSinOC items carry no FOL_OCOM, only the previo folio and its date. Both lists
        /// are null until assigned.
        /// </summary>
        public List<clsListaSinOC> ListaSinOC {get;set;}
    }
    /// <summary>
    /// Detalles de los parametros
    /// FEC_PREV    = Fecha de entrega de la merancia
    /// FOLIODEPREVIO = el folio correspondiente
    /// ListaDetalle = lista de articulos solicitados por la clsListaOCDetalle
    /// 
    /// </summary>
    public class clsListaSinOC
    {
        public string FEC_PREV { get; set; }
        public string FOLIODEPREVIO { get; set; }
        public List<clsListaOCDetalle> ListaDetalle { get; set; }
    }
    /// <summary>
    ///fOL_OCOM = folio de  la orden de compra
    ///FEC_OCOM = fecha de la orden de compra
    /// </summary>
    public class clsListaOC
    {
        public string  FOL_OCOM { get; set; }
        public string FEC_OCOM { get; set; }
        public string FOLIODEPREVIO { get; set; }
        public List<clsListaOCDetalle> ListaDetalle { get; set; }
    }
    /// <summary>
    /// COD1_ART = codigo del articulo
    /// DES1_ART = Descripcion del articulo
    /// CAN_ART = cantidad del articulo solicitado por la orden de compra
    /// UNIDAD   = referencia a clase unidades
    /// </summary>
    public class clsListaOCDetalle
    {
        /// <summary>
        /// This is not the same type as clsClases.clsListaOCDetalle, even though the members match.
        /// A list of one cannot be assigned to a list of the other.
        /// </summary>
        public string COD1_ART { get; set; }
        public string DES1_ART { get; set; }
        public string CAN_ART { get; set; }
        public clsClases.clsUnidades UNIDAD { get; set; }
    }
    /// <summary>
    /// Datos necesarios para el proeeso del webservice
    /// COD_PROV = codigo del proveedor
    /// COD_ALM = codigo de almacen
    /// COD_USU = codigo del Usuarioque esta haciendo la peticion
    /// ID_DEVICE = String generado con un String que identifica que solo se puede usar un HH por almacen
    /// </summary>
    public class clsProvedorPeticion
    {
        public string COD_PROV { get; set; }
        public string COD_ALM { get; set; }
        public string COD_USU { get; set; }
        public string ID_DEVICE { get; set; }
    }
    /// <summary>
    /// ***** en estatus    -1 = Error de datos incorrectos
    ///                    -2 = Error las unidades no son iguales
    ///                     0 = sin error
    /// </summary>
    public class clsProvedorLista
    {
        public int Estatus { get; set; }
        public string Mensaje { get; set; }
        public List<clsProvedorDatosLista> Lista { get; set; }
    }
    public class clsProvedorDatosLista
    {
        public string NOM_PROV { get; set; }
        public string COD_PROV { get; set; }
        public string NO_OC { get; set; }
    }

    public class clsOCDetalle
    {
        public int Estatus {get;set;}
        public string Mensaje{get;set;}
        /// <summary>
        /// Ordinary and complement lines are kept in separate lists, and clsOCDetallePrevio uses
        /// the same split.
        /// </summary>
        public List<clsListaOCDetalle> ListaDetalleOrdinales {get;set;}
        public List<clsListaOCDetalle> ListaDetalleComplemento {get;set;}

    }
    public class clsOCDetallePrevio
    {
        public string FOLIO {get;set;}
        public List<clsListaOCDetalle> ListaDetalleOrdinales { get; set; }
        public List<clsListaOCDetalle> ListaDetalleComplemento { get; set; }
    }
    public class clsAgregaArtPrevio
    {
        public string FOLIO {get;set;}
        public string REF_DOC {get;set;}
        public string COD1_ART {get;set;}
        public string COD_UNDART {get;set;}
        public string UND_PREV {get;set;}
        /// <summary>
        /// CANT_PREV and COSTO_PREV are strings and must be parsed before any arithmetic.
        /// </summary>
        public string CANT_PREV {get;set;}
        public string COSTO_PREV {get;set;}
    }
    public class clsAgregaPrimerArt
    {
        public string FOLIO {get;set;}
        public string REF_DOC {get;set;}
        public string ID_HH {get;set;}
        public string COD_PROV {get;set;}
        public string COD_ALM {get;set;}
        public string USU_HH {get;set;}
        /// <summary>
        /// The nested clsAgregaArtPrevio has its own FOLIO and REF_DOC, so the same values can
        /// appear at both levels.
        /// </summary>
        public clsAgregaArtPrevio Articulo {get;set;}
    }
    public class clsRespuestaOC
    {
        public int Estatus {get;set;}
        public string Mensaje {get;set;}
        public string Folio {get;set;}
    }
    public class clsRespuestaPreVSinOC
    {
        /// <summary>
        /// This has the same members as clsRespuestaOC but is a separate type, so one cannot be
        /// assigned to the other.
        /// </summary>
        public int Estatus {get;set;}
        public string Mensaje {get;set;}
        public string Folio {get;set;}
    }
}
