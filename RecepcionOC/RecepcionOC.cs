/*
 * Serves a handheld goods-receiving workflow over a SQL database. Public methods take request
 * text, often JSON, run parameterized queries through clsBaseDatos, and return a JSON object
 * carrying Estatus, Mensaje and any lists. The main path looks up a supplier and its open purchase
 * orders, creates a receiving "previo" header whose folio comes from GeneraFolioEnPrevioRecepcion,
 * and adds or reduces article lines in tblPrevioCompraRen. The header status is then changed by
 * RetencionRecepcion, FinalizaRecepcion or CancelarRecepcion. Quantities in different units are
 * compared by multiplying by EQV_UND from tblUndCosPreArt, which moves them into the article's
 * unit whose equivalence is 1. AgregaArticulo depends on the instance field datos, which
 * datosParaGuardar fills just before the final write reads it.
 */
using Newtonsoft.Json;
using System.Data;
using System.Collections.Generic;
using WsCertificados;
using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;
using System.Runtime.CompilerServices;

/// <summary>
/// Each method opens its own clsBaseDatos, so no connection state is shared between calls. The only
/// instance state is datos, which must be read in the same call that ran datosParaGuardar to fill
/// it.
/// </summary>
public class RecepcionOC : IRecepcionOC
{
    /// <summary>
    /// Holds the nine column values for one tblPrevioCompraRen row. datosParaGuardar replaces it
    /// with a new object on every call, and AgregaArticulo's INSERT or UPDATE reads it. It stays
    /// null until datosParaGuardar has run once.
    /// </summary>
    private clsClases.clsDatosParaGuardar datos;

    /// <summary>
    /// Returns active suppliers (COD_STS = 1) that are not creditors (ES_ACREED = 0). It first
    /// treats the filter as an exact COD_PROV and then falls back to a name search. With an empty
    /// filter no code clause is added, so the first query lists every such supplier. The result is
    /// always serialized, even after an error, because the list is built in finally.
    /// </summary>
    public string BuscarProveedores(string sFiltroProv)
    {
        clsBaseDatos db = new clsBaseDatos();
        DataTable dtProv = new DataTable();
        clsProveedores.clsProvedorLista lista = new clsProveedores.clsProvedorLista();
        int estatus = 0;
        string mensaje = "";
        List<clsProveedores.clsProvedorDatosLista> Proveedores = new List<clsProveedores.clsProvedorDatosLista>();

        try
        {
            string sQuery = "SELECT COD_PROV, NOM_PROV, NO_OC FROM tblCatProveedor WHERE COD_STS = 1 AND ES_ACREED = 0 ";

            // A null filter throws here, and the catch turns that into estatus 9999.
            if (!sFiltroProv.Equals(string.Empty))
            {
                sQuery += "AND COD_PROV = @p0;";
            }

            // Only the code query references @p0. When the filter is empty the value is still
            // passed but does not appear in the SQL text.
            dtProv = db.datatableBD(sQuery, sFiltroProv);

            // Falls back to a substring search on the name only when the code search found
            // nothing. For example, the filter "ACME" with no such code runs NOM_PROV LIKE
            // '%ACME%'. estatus 1 is set only when both searches come back empty, including the
            // case of an empty filter on an empty table.
            if (dtProv.Rows.Count == 0)
            {
                sQuery = "SELECT COD_PROV, NOM_PROV, NO_OC FROM tblCatProveedor WHERE COD_STS = 1 AND ES_ACREED = 0 ";
                sQuery += "AND NOM_PROV LIKE @p0;";

                dtProv = db.datatableBD(sQuery, "%" + sFiltroProv + "%");
                if (dtProv.Rows.Count == 0)
                {
                    estatus = 1;
                    mensaje = "No existe el proveedor.";
                }
            }
        }
        catch (Exception ex)
        {
            // dtProv was created empty before the try, so the finally loop below can run after any
            // failure. In that case it lists nothing, or only what an earlier query had already
            // returned.
            estatus = 9999;
            mensaje = ex.Message;
        } 
        finally
        {
            lista.Estatus = estatus;
            lista.Mensaje = mensaje;

            // Each matching row becomes one list item, with all three columns copied as text.
            // NO_OC is copied as it is stored, not converted to a flag.
            foreach (DataRow drProv in dtProv.Rows)
            {
                Proveedores.Add(item: new clsProveedores.clsProvedorDatosLista
                {
                    COD_PROV = drProv["COD_PROV"].ToString(),
                    NOM_PROV = drProv["NOM_PROV"].ToString(),
                    NO_OC = drProv["NO_OC"].ToString()
                });
            }
            lista.Lista = Proveedores;
        }

        return JsonConvert.SerializeObject(lista);
    }

    /// <summary>
    /// Builds what the handheld needs for one supplier. First it checks that the supplier exists
    /// and is active. For each of the supplier's purchase orders with COD_ESTATUS = 4, it lists
    /// every line with the quantity still outstanding and the folio of any held previo. When the
    /// supplier's NO_OC flag is set, it also lists held previos that carry no order reference.
    /// COD_PROV and COD_ALM come from the deserialized request.
    /// </summary>
    public string ConsultarProveedor(string Json)
    {
        clsBaseDatos db = new clsBaseDatos();
        clsProveedores.clsProvedorPeticion suplidor = new clsProveedores.clsProvedorPeticion();
        clsProveedores.clsProvedor respuesta = new clsProveedores.clsProvedor();
        List<clsProveedores.clsListaOC> ListaOCOrginales = new List<clsProveedores.clsListaOC>();
        List<clsProveedores.clsListaSinOC> ListaDePreviosPorCapturarSinOC = new List<clsProveedores.clsListaSinOC>();
        int estatus = 0;
        string mensaje = "";
        try
        {
            // A malformed or empty JSON body makes deserialization throw, or leaves suplidor null
            // so the next access throws. Either way the result is estatus 9999.
            suplidor = JsonConvert.DeserializeObject<clsProveedores.clsProvedorPeticion>(Json);
            string Query = "SELECT NOM_PROV, NO_OC FROM tblCatProveedor WHERE COD_PROV = @p0 AND COD_STS  = 1 AND ES_ACREED = 0 ";
            DataTable Proveedor = db.datatableBD(Query, suplidor.COD_PROV);
            // An unknown or inactive supplier skips all of the work below and ends with estatus 1.
            if (Proveedor.Rows.Count > 0)
            {
                //en caso de tener la recepcion sin Orden de compra
                bool esComplemento = Convert.ToBoolean(Convert.ToInt32(Proveedor.Rows[0]["NO_OC"].ToString()));
                // esComplemento, declared just above, is true when NO_OC parses to any non-zero
                // integer. For example, "1" gives true and "0" gives false. Text that is not an
                // integer throws and ends with 9999. Complemento in the response is set to false
                // in every case, whatever the flag says.
                respuesta.Complemento = false;

                Query = "SELECT FOL_OCOM, FEC_OCOM FROM TblOComEnc WHERE COD_PROV = @p0 AND COD_ESTATUS = 4;";
                DataTable dtOc = db.datatableBD(Query, suplidor.COD_PROV);

                // This branch handles suppliers with at least one order in COD_ESTATUS = 4. The
                // else branch further down handles suppliers with none.
                if (dtOc.Rows.Count > 0)
                {
                    foreach (DataRow dr in dtOc.Rows)
                    {
                        //agrega detalles de Ordenes de compra
                        List<clsProveedores.clsListaOCDetalle> ListaDetalles = new List<clsProveedores.clsListaOCDetalle>();
                        // The inner join with tblCatArticulos drops order lines whose article has
                        // no catalog row. Such lines never reach the handheld.
                        Query = "SELECT a.CAN_ART, a.COD1_ART, a.COD_UND, b.DES1_ART, a.BACKORDER FROM tblOCOMRen as a INNER JOIN tblCatArticulos as b ON a.COD1_ART = b.COD1_ART WHERE FOL_OCOM = @p0";
                        DataTable ArticulosOC = db.datatableBD(Query, dr["FOL_OCOM"].ToString());

                        foreach (DataRow drAO in ArticulosOC.Rows)
                        {
                            decimal CanBack = 0;
                            decimal CantidadPreviEnUnidadInventario = 0;

                            //obtiene previos completados y obtiene sumatoria de cantidades de diferentes previos con el mismo articulo
                            Query = "SELECT UND_PREV FROM tblPrevioCompraEnc as a INNER JOIN tblPrevioCompraRen as b ON a.FOLIO = b.FOLIO WHERE a.REF_OC = @p0 AND a.ESTATUS = 8 AND b.COD1_ART = @p1 AND UND_PREV <> ''";
                            // Reads the counted unit recorded on previos with ESTATUS 8 (the value
                            // FinalizaRecepcion sets) for this order and article. Rows with a
                            // blank unit are skipped, because seeded placeholder lines carry
                            // UND_PREV = ''.
                            string iUnidadPrevio = db.stringValor(Query, dr["FOL_OCOM"].ToString(), drAO["COD1_ART"].ToString());
                            clsClases.clsUnidades unidad1 = new clsClases.clsUnidades();
                            // Sums everything already counted for this article on previos with
                            // ESTATUS 8 for this order. The branch below treats any non-empty text
                            // as "some quantity was already received".
                            Query = "SELECT SUM(b.CANT_PREV) as CANT_PREV FROM tblPrevioCompraEnc as a INNER JOIN tblPrevioCompraRen as b ON a.FOLIO = b.FOLIO WHERE a.REF_OC = @p0 AND a.ESTATUS = 8 AND b.COD1_ART = @p1";
                            string iCantidadPrevio = db.stringValor(Query, dr["FOL_OCOM"].ToString(), drAO["COD1_ART"].ToString());

                            // Convert.ToDecimal throws on text it cannot parse, and that aborts
                            // the whole response with estatus 9999 instead of skipping the line.
                            if (iCantidadPrevio.Length > 0)
                            {
                                //si encuentra cantidad de previos agrega detalle con articulo completo
                                unidad1.cod_und = drAO["COD_UND"].ToString();
                                unidad1.desc = db.stringValor("SELECT DES_UND FROM tblCatUnidades WHERE COD_UND = @p0; ", drAO["COD_UND"].ToString());
                                unidad1.equivalencia = db.stringValor("SELECT EQV_UND FROM tblUndCosPreArt WHERE COD1_ART = @p0 AND COD_UND = @p1;", drAO["COD1_ART"].ToString(), drAO["COD_UND"].ToString());

                                CantidadPreviEnUnidadInventario = Convert.ToDecimal(iCantidadPrevio);
                                // The outstanding quantity is the BACKORDER column minus what was
                                // already received, worked out by funcionBackorder in the order
                                // line's unit. For example, a backorder of 10 boxes of 12 with 24
                                // pieces (EQV 1) received gives (10*12 - 24*1)/12 = 8, shown as
                                // "8.000".
                                CanBack = funcionBackorder(Convert.ToDecimal(drAO["BACKORDER"].ToString()), unidad1.cod_und, drAO["COD1_ART"].ToString(), iUnidadPrevio, Convert.ToDecimal(iCantidadPrevio));
                                ListaDetalles.Add(item: new clsProveedores.clsListaOCDetalle
                                {
                                    COD1_ART = drAO["COD1_ART"].ToString(),
                                    DES1_ART = drAO["DES1_ART"].ToString(),
                                    CAN_ART = CanBack.ToString("N3"),
                                    UNIDAD = unidad1
                                });
                            }
                            else
                            {
                                // With nothing received yet, the listed quantity is the BACKORDER
                                // column exactly as stored, in the order line's unit, formatted
                                // with three decimals.
                                unidad1.cod_und = drAO["COD_UND"].ToString();
                                unidad1.desc = db.stringValor("SELECT DES_UND FROM tblCatUnidades WHERE COD_UND = @p0; ", drAO["COD_UND"].ToString());
                                unidad1.equivalencia = db.stringValor("SELECT EQV_UND FROM tblUndCosPreArt WHERE COD1_ART = @p0 AND COD_UND = @p1;", drAO["COD1_ART"].ToString(), drAO["COD_UND"].ToString());

                                CantidadPreviEnUnidadInventario = 0;

                                // The equivalence lookup still runs on this path, so an article
                                // with no tblUndCosPreArt row for the order unit makes
                                // Convert.ToDecimal throw. That sends the whole call to the 9999
                                // path.
                                decimal valor = Convert.ToDecimal(db.stringValor("SELECT EQV_UND FROM tblUndCosPreArt WHERE COD_UND = @p0 AND COD1_ART = @p1;", drAO["COD_UND"].ToString(), drAO["COD1_ART"].ToString()));

                                CanBack = Convert.ToDecimal(drAO["CAN_ART"].ToString());
                                CanBack = CanBack - CantidadPreviEnUnidadInventario;
                                ListaDetalles.Add(item: new clsProveedores.clsListaOCDetalle
                                {
                                    COD1_ART = drAO["COD1_ART"].ToString(),
                                    DES1_ART = drAO["DES1_ART"].ToString(),
                                    CAN_ART = Convert.ToDecimal(drAO["BACKORDER"].ToString()).ToString("N3"),
                                    UNIDAD = unidad1
                                });
                            }
                        }

                        // Finds a previo with ESTATUS 11 (the value RetencionRecepcion sets) for
                        // this order, supplier and warehouse, so the handheld can resume it. The
                        // result is empty text when none exists.
                        Query = "SELECT FOLIO FROM tblPrevioCompraEnc WHERE REF_OC = @p0 AND COD_PROV = @p1 AND COD_ALM = @p2 AND ESTATUS = 11;";
                        string iSFolio = db.stringValor(Query, dr["FOL_OCOM"].ToString(), suplidor.COD_PROV, suplidor.COD_ALM);

                        ListaOCOrginales.Add(item: new clsProveedores.clsListaOC
                        {
                            FOL_OCOM = dr["FOL_OCOM"].ToString(),
                            FEC_OCOM = string.Format("{0:dd/MMM/yyyy}", dr["FEC_OCOM"].ToString()).Substring(0, 10),
                            FOLIODEPREVIO = iSFolio,
                            ListaDetalle = ListaDetalles
                        });
                    }
                    // Previos without an order are appended only when the supplier's NO_OC flag is
                    // set. The else branch below repeats the same block for suppliers without open
                    // orders.
                    if (esComplemento)
                    {
                        //agrega previos que no tienen Orden de compra
                        Query = "SELECT * FROM tblPrevioCompraEnc WHERE ESTATUS = 11 AND REF_OC = '' AND COD_PROV=@p0;";
                        DataTable dtPreviosEnc = db.datatableBD(Query, suplidor.COD_PROV);
                        foreach (DataRow drEnc in dtPreviosEnc.Rows)
                        {
                            List<clsProveedores.clsListaOCDetalle> ListaDetalles = new List<clsProveedores.clsListaOCDetalle>();

                            // Lists every line of the held previo in its counted unit and counted
                            // quantity. Seeded lines with a blank UND_PREV are included too, with
                            // an empty unit.
                            DataTable dtPreviosRen = db.datatableBD("SELECT * FROM tblPrevioCompraRen WHERE FOLIO = @p0;", drEnc["FOLIO"].ToString());
                            foreach (DataRow drRen in dtPreviosRen.Rows)
                            {
                                clsClases.clsUnidades unidad1 = new clsClases.clsUnidades();
                                unidad1.cod_und = drRen["UND_PREV"].ToString();
                                unidad1.desc = db.stringValor("SELECT DES_UND FROM tblCatUnidades WHERE COD_UND = @p0; ", drRen["UND_PREV"].ToString());
                                unidad1.equivalencia = db.stringValor("SELECT EQV_UND FROM tblUndCosPreArt WHERE COD1_ART = @p0 AND COD_UND = @p1;", drRen["COD1_ART"].ToString(), drRen["UND_PREV"].ToString());

                                ListaDetalles.Add(item: new clsProveedores.clsListaOCDetalle
                                {
                                    COD1_ART = drRen["COD1_ART"].ToString(),
                                    DES1_ART = db.stringValor("SELECT DES1_ART FROM tblCatArticulos WHERE COD1_ART = @p0;", drRen["COD1_ART"].ToString()),
                                    CAN_ART = Convert.ToDecimal(drRen["CANT_PREV"].ToString()).ToString("N3"),
                                    UNIDAD = unidad1
                                });
                            }

                            ListaDePreviosPorCapturarSinOC.Add(item: new clsProveedores.clsListaSinOC
                            {
                                FEC_PREV = string.Format("{0:dd/MMM/yyyy}", drEnc["FEC_PREV"].ToString()).Substring(0, 10),
                                FOLIODEPREVIO = drEnc["FOLIO"].ToString(),
                                ListaDetalle = ListaDetalles
                            });
                        }
                    }
                }
                else
                {
                    //en caso de no encontrar previas Ordenes de compra en la tabla tblOComEnc
                    if (esComplemento)
                    {
                        //envia listado de previos que no tienen OC asociado
                        Query = "SELECT * FROM tblPrevioCompraEnc WHERE ESTATUS = 11 AND REF_OC = '' AND COD_PROV=@p0;";
                        DataTable dtPreviosEnc = db.datatableBD(Query, suplidor.COD_PROV);
                        foreach (DataRow drEnc in dtPreviosEnc.Rows)
                        {
                            List<clsProveedores.clsListaOCDetalle> ListaDetalles = new List<clsProveedores.clsListaOCDetalle>();

                            DataTable dtPreviosRen = db.datatableBD("SELECT * FROM tblPrevioCompraRen WHERE FOLIO = @p0;", drEnc["FOLIO"].ToString());
                            foreach (DataRow drRen in dtPreviosRen.Rows)
                            {
                                clsClases.clsUnidades unidad1 = new clsClases.clsUnidades();
                                unidad1.cod_und = drRen["UND_PREV"].ToString();
                                unidad1.desc = db.stringValor("SELECT DES_UND FROM tblCatUnidades WHERE COD_UND = @p0; ", drRen["UND_PREV"].ToString());
                                unidad1.equivalencia = db.stringValor("SELECT EQV_UND FROM tblUndCosPreArt WHERE COD1_ART = @p0 AND COD_UND = @p1;", drRen["COD1_ART"].ToString(), drRen["UND_PREV"].ToString());

                                ListaDetalles.Add(item: new clsProveedores.clsListaOCDetalle
                                {
                                    COD1_ART = drRen["COD1_ART"].ToString(),
                                    DES1_ART = db.stringValor("SELECT DES1_ART FROM tblCatArticulos WHERE COD1_ART = @p0;", drRen["COD1_ART"].ToString()),
                                    CAN_ART = Convert.ToDecimal(drRen["CANT_PREV"].ToString()).ToString("N3"),
                                    UNIDAD = unidad1
                                });
                            }

                            ListaDePreviosPorCapturarSinOC.Add(item: new clsProveedores.clsListaSinOC
                            {
                                FEC_PREV = string.Format("{0:dd/MMM/yyyy}", drEnc["FEC_PREV"].ToString()).Substring(0, 10),
                                FOLIODEPREVIO = drEnc["FOLIO"].ToString(),
                                ListaDetalle = ListaDetalles
                            });
                        }
                    }
                    else
                    {
                        // This is reached only when the supplier has no order with COD_ESTATUS = 4
                        // and the NO_OC flag is zero.
                        estatus = 3;
                        mensaje = "El proveedor no tiene backorder.";
                    }
                }
            }
            else
            {
                // The supplier code matched no active non-creditor row.
                estatus = 1;
                mensaje = "El Proveedor no existe.";
            }
        }
        catch (Exception er)
        {
            estatus = 9999;
            mensaje = er.Message;
        }
        finally
        {
            // Both lists are attached even after an exception, so a failed call may return lists
            // that are only partly filled, alongside estatus 9999.
            respuesta.Mensaje = mensaje;
            respuesta.Estatus = estatus;
            respuesta.Lista = ListaOCOrginales;
            respuesta.ListaSinOC = ListaDePreviosPorCapturarSinOC;
        }
        return JsonConvert.SerializeObject(respuesta);
    }

    /// <summary>
    /// Lists only the folios of previos that have an empty REF_OC for the requested supplier and
    /// warehouse. Status is not filtered, so held, finished and cancelled previos all appear. Each
    /// entry is a clsListaOC with only FOLIODEPREVIO set.
    /// </summary>
    public string RetencionesSinOC(string Json)
    {
        clsBaseDatos db = new clsBaseDatos();
        clsProveedores.clsProvedorPeticion suplidor = new clsProveedores.clsProvedorPeticion();
        clsProveedores.clsProvedor respuesta = new clsProveedores.clsProvedor();
        List<clsProveedores.clsListaOC> Lista = new List<clsProveedores.clsListaOC>();
        int estatus = 0;
        string mensaje = "";
        try
        {
            suplidor = JsonConvert.DeserializeObject<clsProveedores.clsProvedorPeticion>(Json);
            string Query = "SELECT NOM_PROV, NO_OC FROM tblCatProveedor WHERE COD_PROV = @p0 AND COD_STS  = 1 AND ES_ACREED = 0 ";
            DataTable Proveedor = db.datatableBD(Query, suplidor.COD_PROV);
            // If the supplier is inactive or unknown, no previos are listed and estatus is 1.
            if (Proveedor.Rows.Count > 0)
            {                
                    //agrega previos que no tienen Orden de compra
                    Query = "SELECT * FROM tblPrevioCompraEnc WHERE REF_OC = '' AND COD_PROV= @p0 AND COD_ALM=@p1;";
                    // The order of the folios is whatever the database returns, because the query
                    // has no ORDER BY.
                    DataTable dtPreviosEnc = db.datatableBD(Query, suplidor.COD_PROV, suplidor.COD_ALM);
                    foreach (DataRow drEnc in dtPreviosEnc.Rows)
                    {
                        string iFolio = drEnc["FOLIO"].ToString();
                        Lista.Add(item: new clsProveedores.clsListaOC { FOLIODEPREVIO = iFolio });
                    }                
            }
            else
            {
                estatus = 1;
                mensaje = "El Proveedor no existe.";
            }
        }
        catch (Exception er)
        {
            estatus = 9999;
            mensaje = er.Message;
        }
        finally
        {
            respuesta.Mensaje = mensaje;
            respuesta.Estatus = estatus;
            respuesta.Lista = Lista;
        }

        return JsonConvert.SerializeObject(respuesta);
    }

    /// <summary>
    /// Splits counted previo lines into two lists. ListaDetalleOrdinales holds quantities up to
    /// what the order asked for. ListaDetalleComplemento holds the excess and any articles that are
    /// not on the order. When ids.OC is given, it walks every held previo (ESTATUS 11) for that
    /// order. Otherwise it reads the lines of the single folio ids.Previo. The result is serialized
    /// after the try, so errors still return whatever lists were built.
    /// </summary>
    public string DespliegaOC(string Json)
    {
        clsClases.clsIdsPreviosExistnte ids = new clsClases.clsIdsPreviosExistnte();
        clsProveedores.clsOCDetalle OCDetalle = new clsProveedores.clsOCDetalle();
        int estatus = 0;
        string mensaje = "";
        string sQuery = "";
        clsBaseDatos db = new clsBaseDatos();
        clsProveedores.clsOCDetallePrevio detallePrevio = new clsProveedores.clsOCDetallePrevio();
        List<clsProveedores.clsListaOCDetalle> LDetalle = new List<clsProveedores.clsListaOCDetalle>();
        List<clsProveedores.clsListaOCDetalle> LDetalle2 = new List<clsProveedores.clsListaOCDetalle>();

        try
        {
            ids = JsonConvert.DeserializeObject<clsClases.clsIdsPreviosExistnte>(Json);

            //primero revisa si hay previo con el mismo id
            sQuery = "SELECT * FROM tblPrevioCompraEnc  WHERE REF_OC = @p0 AND ESTATUS = 11 order by FOLIO;";
            // The header query runs before the OC check, so when OC is empty the rows fetched here
            // are never used.
            DataTable dtEnc = db.datatableBD(sQuery, ids.OC);

            // A null or empty OC sends the request to the single-folio branch below.
            if (ids.OC != null && ids.OC.Length > 0)
            {
                foreach (DataRow drEnc in dtEnc.Rows)
                {
                    sQuery = "SELECT * FROM tblPrevioCompraRen  WHERE FOLIO = @p0 order by FOLIO;";
                    DataTable dtRen = db.datatableBD(sQuery, drEnc["FOLIO"].ToString());

                    foreach (DataRow drRen in dtRen.Rows)
                    {
                        // Lines with a blank UND_PREV are skipped. These are order lines seeded as
                        // placeholders that have not been counted yet.
                        if (drRen["UND_PREV"].ToString().Length > 0)
                        {
                            clsClases.clsUnidades unidad1 = new clsClases.clsUnidades();
                            if (drRen["UND_PREV"].ToString().Length > 0)
                            {
                                unidad1.cod_und = drRen["UND_PREV"].ToString();
                                unidad1.desc = db.stringValor("SELECT DES_UND FROM tblCatUnidades WHERE COD_UND = @p0; ", drRen["UND_PREV"].ToString());
                                unidad1.equivalencia = db.stringValor("SELECT EQV_UND FROM tblUndCosPreArt WHERE COD1_ART = @p0 AND COD_UND = @p1;", drRen["COD1_ART"].ToString(), drRen["UND_PREV"].ToString());
                            }
                            else
                            {
                                unidad1.cod_und = drRen["COD_UNDART"].ToString();
                                unidad1.desc = db.stringValor("SELECT DES_UND FROM tblCatUnidades WHERE COD_UND = @p0; ", drRen["COD_UNDART"].ToString());
                                unidad1.equivalencia = db.stringValor("SELECT EQV_UND FROM tblUndCosPreArt WHERE COD1_ART = @p0 AND COD_UND = @p1;", drRen["COD1_ART"].ToString(), drRen["COD_UNDART"].ToString());
                            }

                            // A non-empty UND_OC marks a line copied from the purchase order.
                            // Lines without it fall to the else branch and go entirely to the
                            // complement list.
                            if (drRen["UND_OC"].ToString().Length > 0)
                            {
                                decimal cantidadComOC = Convert.ToDecimal(drRen["CANT_OC"].ToString());
                                decimal restoPreviKit = Convert.ToDecimal(drRen["CANT_PREV"].ToString());
                                //Si las unidades son la misma no necesitamos computo para agregar los articulos
                                if (drRen["UND_OC"].ToString() == drRen["UND_PREV"].ToString())
                                {
                                    // Same units, so no conversion is needed. For example, with
                                    // CANT_OC 10: a count of 8 puts 8 in ordinales, and a count of
                                    // 12 puts 10 in ordinales and 2 in the complement list. Zero
                                    // quantities are never listed.
                                    if (restoPreviKit <= cantidadComOC)
                                    {
                                        if (Convert.ToDecimal(drRen["CANT_PREV"].ToString()) != 0)
                                        {
                                            LDetalle.Add(item: new clsProveedores.clsListaOCDetalle
                                            {
                                                COD1_ART = drRen["COD1_ART"].ToString(),
                                                DES1_ART = db.stringValor("SELECT DES1_ART FROM tblCatArticulos WHERE COD1_ART = @p0", drRen["COD1_ART"].ToString()),
                                                CAN_ART = Convert.ToDecimal(drRen["CANT_PREV"].ToString()).ToString("N3"),
                                                UNIDAD = unidad1
                                            });
                                        }
                                    }
                                    else
                                    {
                                        // When the order quantity is zero, the whole count still
                                        // reaches the complement list through the remainder below,
                                        // because 12 - 0 = 12.
                                        if (cantidadComOC != 0)
                                        {
                                            LDetalle.Add(item: new clsProveedores.clsListaOCDetalle
                                            {
                                                COD1_ART = drRen["COD1_ART"].ToString(),
                                                DES1_ART = db.stringValor("SELECT DES1_ART FROM tblCatArticulos WHERE COD1_ART = @p0", drRen["COD1_ART"].ToString()),
                                                CAN_ART = cantidadComOC.ToString("N3"),
                                                UNIDAD = unidad1
                                            });
                                        }

                                        restoPreviKit = restoPreviKit - cantidadComOC;
                                        if (restoPreviKit != 0)
                                        {
                                            LDetalle2.Add(item: new clsProveedores.clsListaOCDetalle
                                            {
                                                COD1_ART = drRen["COD1_ART"].ToString(),
                                                DES1_ART = db.stringValor("SELECT DES1_ART FROM tblCatArticulos WHERE COD1_ART = @p0", drRen["COD1_ART"].ToString()),
                                                CAN_ART = restoPreviKit.ToString("N3"),
                                                UNIDAD = unidad1
                                            });
                                        }
                                    }
                                }
                                //si no se computan las cantidades para determinar el excedente que deben tener los detalles de HHT
                                else
                                {
                                    // Despite its name, UndOc holds the order unit's equivalence
                                    // and CanOC holds the counted unit's equivalence. The next two
                                    // lines turn both quantities into base units so they can be
                                    // compared.
                                    decimal UndOc = Convert.ToDecimal(db.stringValor("SELECT EQV_UND FROM tblUndCosPreArt WHERE COD_UND = @p0 AND COD1_ART = @p1;", drRen["UND_OC"].ToString(), drRen["COD1_ART"].ToString()));
                                    decimal CanOC = Convert.ToDecimal(db.stringValor("SELECT EQV_UND FROM tblUndCosPreArt WHERE COD_UND = @p0 AND COD1_ART = @p1;", drRen["UND_PREV"].ToString(), drRen["COD1_ART"].ToString()));

                                    UndOc = Convert.ToDecimal(drRen["CANT_OC"].ToString()) * UndOc;
                                    restoPreviKit = Convert.ToDecimal(drRen["CANT_PREV"].ToString()) * CanOC;

                                    // For example, an order of 2 boxes (EQV 12) is 24 base units.
                                    // A count of 20 pieces (EQV 1) fits within it and lands in
                                    // ordinales unchanged. A count of 30 pieces exceeds it and
                                    // goes to the split below.
                                    if (UndOc >= restoPreviKit)
                                    {
                                        if (restoPreviKit != 0)
                                        {
                                            LDetalle.Add(item: new clsProveedores.clsListaOCDetalle
                                            {
                                                COD1_ART = drRen["COD1_ART"].ToString(),
                                                DES1_ART = db.stringValor("SELECT DES1_ART FROM tblCatArticulos WHERE COD1_ART = @p0", drRen["COD1_ART"].ToString()),
                                                CAN_ART = Convert.ToDecimal(drRen["CANT_PREV"].ToString()).ToString("N3"),
                                                UNIDAD = unidad1
                                            });
                                        }
                                    }
                                    else
                                    {
                                        decimal iEquivalenciaUnidadPrevio = Convert.ToDecimal(db.stringValor("SELECT EQV_UND FROM tblUndCosPreArt WHERE COD_UND = @p0 AND COD1_ART = @p1;", drRen["UND_PREV"].ToString(), drRen["COD1_ART"].ToString()));
                                        if (cantidadComOC != 0)
                                        {
                                            // The order's base quantity is divided by the counted
                                            // unit's equivalence, so both lists are in UND_PREV
                                            // and match unidad1. In the example, 24/1 = 24 goes to
                                            // ordinales.
                                            UndOc = UndOc / iEquivalenciaUnidadPrevio;

                                            LDetalle.Add(item: new clsProveedores.clsListaOCDetalle
                                            {
                                                COD1_ART = drRen["COD1_ART"].ToString(),
                                                DES1_ART = db.stringValor("SELECT DES1_ART FROM tblCatArticulos WHERE COD1_ART = @p0", drRen["COD1_ART"].ToString()),
                                                CAN_ART = UndOc.ToString("N3"),
                                                UNIDAD = unidad1
                                            });
                                        }

                                        // The remainder is taken in base units and then converted
                                        // back to the counted unit. In the example, (30 - 24)/1 =
                                        // 6 goes to the complement list.
                                        restoPreviKit = restoPreviKit - UndOc;
                                        restoPreviKit = restoPreviKit / iEquivalenciaUnidadPrevio;

                                        // The test checks the original count, not the remainder.
                                        // On this path the remainder is always positive, because
                                        // the count exceeded the order.
                                        if (Convert.ToDecimal(drRen["CANT_PREV"].ToString()) != 0)
                                        {
                                            LDetalle2.Add(item: new clsProveedores.clsListaOCDetalle
                                            {
                                                COD1_ART = drRen["COD1_ART"].ToString(),
                                                DES1_ART = db.stringValor("SELECT DES1_ART FROM tblCatArticulos WHERE COD1_ART = @p0", drRen["COD1_ART"].ToString()),
                                                CAN_ART = restoPreviKit.ToString("N3"),
                                                UNIDAD = unidad1
                                            });
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // This compares text, so only a stored value of exactly "0" is
                                // skipped. A value written as "0.000" would be listed with a zero
                                // quantity.
                                if (drRen["CANT_PREV"].ToString() != "0")
                                {
                                    LDetalle2.Add(item: new clsProveedores.clsListaOCDetalle
                                    {
                                        COD1_ART = drRen["COD1_ART"].ToString(),
                                        DES1_ART = db.stringValor("SELECT DES1_ART FROM tblCatArticulos WHERE COD1_ART = @p0", drRen["COD1_ART"].ToString()),
                                        CAN_ART = Convert.ToDecimal(drRen["CANT_PREV"].ToString()).ToString("N3"),
                                        UNIDAD = unidad1
                                    });
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // Single-folio branch, used when no OC was supplied. It reads every line of
                // ids.Previo regardless of the header's status.
                sQuery = "SELECT * FROM tblPrevioCompraRen  WHERE FOLIO = @p0 order by FOLIO;";
                DataTable dtRen = db.datatableBD(sQuery, ids.Previo);

                foreach (DataRow drRen in dtRen.Rows)
                {
                    if (drRen["UND_PREV"].ToString().Length > 0)
                    {
                        clsClases.clsUnidades unidad1 = new clsClases.clsUnidades();
                        // Here the displayed unit is UND_OC whenever the line came from the order,
                        // and UND_PREV otherwise. In the OC branch above it is always UND_PREV.
                        if (drRen["UND_OC"].ToString().Length == 0)
                        {
                            unidad1.cod_und = drRen["UND_PREV"].ToString();
                            unidad1.desc = db.stringValor("SELECT DES_UND FROM tblCatUnidades WHERE COD_UND = @p0; ", drRen["UND_PREV"].ToString());
                            unidad1.equivalencia = db.stringValor("SELECT EQV_UND FROM tblUndCosPreArt WHERE COD1_ART = @p0 AND COD_UND = @p1;", drRen["COD1_ART"].ToString(), drRen["UND_PREV"].ToString());
                        }
                        else
                        {
                            unidad1.cod_und = drRen["UND_OC"].ToString();
                            unidad1.desc = db.stringValor("SELECT DES_UND FROM tblCatUnidades WHERE COD_UND = @p0; ", drRen["UND_OC"].ToString());
                            unidad1.equivalencia = db.stringValor("SELECT EQV_UND FROM tblUndCosPreArt WHERE COD1_ART = @p0 AND COD_UND = @p1;", drRen["COD1_ART"].ToString(), drRen["UND_OC"].ToString());
                        }

                        if (drRen["UND_OC"].ToString().Length > 0)
                        {
                            decimal cantidadComOC = Convert.ToDecimal(drRen["CANT_OC"].ToString());
                            decimal restoPreviKit = Convert.ToDecimal(drRen["CANT_PREV"].ToString());
                            //Si las unidades son la misma no necesitamos computo para agregar los articulos
                            if (drRen["UND_OC"].ToString() == drRen["UND_PREV"].ToString())
                            {
                                // Same split as in the OC branch. Counts up to CANT_OC go to
                                // ordinales and any excess goes to the complement list, all in the
                                // shared unit.
                                if (restoPreviKit <= cantidadComOC)
                                {
                                    if (Convert.ToDecimal(drRen["CANT_PREV"].ToString()) != 0)
                                    {
                                        LDetalle.Add(item: new clsProveedores.clsListaOCDetalle
                                        {
                                            COD1_ART = drRen["COD1_ART"].ToString(),
                                            DES1_ART = db.stringValor("SELECT DES1_ART FROM tblCatArticulos WHERE COD1_ART = @p0", drRen["COD1_ART"].ToString()),
                                            CAN_ART = Convert.ToDecimal(drRen["CANT_PREV"].ToString()).ToString("N3"),
                                            UNIDAD = unidad1
                                        });
                                    }
                                }
                                else
                                {
                                    if (cantidadComOC != 0)
                                    {
                                        LDetalle.Add(item: new clsProveedores.clsListaOCDetalle
                                        {
                                            COD1_ART = drRen["COD1_ART"].ToString(),
                                            DES1_ART = db.stringValor("SELECT DES1_ART FROM tblCatArticulos WHERE COD1_ART = @p0", drRen["COD1_ART"].ToString()),
                                            CAN_ART = cantidadComOC.ToString("N3"),
                                            UNIDAD = unidad1
                                        });
                                    }

                                    restoPreviKit = restoPreviKit - cantidadComOC;
                                    if (restoPreviKit != 0)
                                    {
                                        LDetalle2.Add(item: new clsProveedores.clsListaOCDetalle
                                        {
                                            COD1_ART = drRen["COD1_ART"].ToString(),
                                            DES1_ART = db.stringValor("SELECT DES1_ART FROM tblCatArticulos WHERE COD1_ART = @p0", drRen["COD1_ART"].ToString()),
                                            CAN_ART = restoPreviKit.ToString("N3"),
                                            UNIDAD = unidad1
                                        });
                                    }
                                }
                            }
                            //si no se computan las cantidades para determinar el excedente que deben tener los detalles de HHT
                            else
                            {
                                // As above, UndOc starts as the order unit's equivalence and CanOC
                                // as the counted unit's equivalence. Both quantities are then
                                // moved to base units before they are compared.
                                decimal UndOc = Convert.ToDecimal(db.stringValor("SELECT EQV_UND FROM tblUndCosPreArt WHERE COD_UND = @p0 AND COD1_ART = @p1;", drRen["UND_OC"].ToString(), drRen["COD1_ART"].ToString()));
                                decimal CanOC = Convert.ToDecimal(db.stringValor("SELECT EQV_UND FROM tblUndCosPreArt WHERE COD_UND = @p0 AND COD1_ART = @p1;", drRen["UND_PREV"].ToString(), drRen["COD1_ART"].ToString()));

                                UndOc = Convert.ToDecimal(drRen["CANT_OC"].ToString()) * UndOc;
                                restoPreviKit = Convert.ToDecimal(drRen["CANT_PREV"].ToString()) * CanOC;

                                if (UndOc >= restoPreviKit)
                                {
                                    if (restoPreviKit != 0)
                                    {
                                        LDetalle.Add(item: new clsProveedores.clsListaOCDetalle
                                        {
                                            COD1_ART = drRen["COD1_ART"].ToString(),
                                            DES1_ART = db.stringValor("SELECT DES1_ART FROM tblCatArticulos WHERE COD1_ART = @p0", drRen["COD1_ART"].ToString()),
                                            CAN_ART = Convert.ToDecimal(drRen["CANT_PREV"].ToString()).ToString("N3"),
                                            UNIDAD = unidad1
                                        });
                                    }
                                }
                                else
                                {
                                    // The counted unit's equivalence is fetched again so the
                                    // base-unit figures can be divided back into the counted unit
                                    // for both lists.
                                    decimal iEquivalenciaUnidadPrevio = Convert.ToDecimal(db.stringValor("SELECT EQV_UND FROM tblUndCosPreArt WHERE COD_UND = @p0 AND COD1_ART = @p1;", drRen["UND_PREV"].ToString(), drRen["COD1_ART"].ToString()));
                                    if (cantidadComOC != 0)
                                    {
                                        UndOc = UndOc / iEquivalenciaUnidadPrevio;

                                        LDetalle.Add(item: new clsProveedores.clsListaOCDetalle
                                        {
                                            COD1_ART = drRen["COD1_ART"].ToString(),
                                            DES1_ART = db.stringValor("SELECT DES1_ART FROM tblCatArticulos WHERE COD1_ART = @p0", drRen["COD1_ART"].ToString()),
                                            CAN_ART = UndOc.ToString("N3"),
                                            UNIDAD = unidad1
                                        });
                                    }

                                    restoPreviKit = restoPreviKit - UndOc;
                                    restoPreviKit = restoPreviKit / iEquivalenciaUnidadPrevio;

                                    if (Convert.ToDecimal(drRen["CANT_PREV"].ToString()) != 0)
                                    {
                                        LDetalle2.Add(item: new clsProveedores.clsListaOCDetalle
                                        {
                                            COD1_ART = drRen["COD1_ART"].ToString(),
                                            DES1_ART = db.stringValor("SELECT DES1_ART FROM tblCatArticulos WHERE COD1_ART = @p0", drRen["COD1_ART"].ToString()),
                                            CAN_ART = restoPreviKit.ToString("N3"),
                                            UNIDAD = unidad1
                                        });
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Articles not on the order are listed whole in the complement list.
                            // As in the OC branch, only the exact text "0" is filtered out.
                            if (drRen["CANT_PREV"].ToString() != "0")
                            {
                                LDetalle2.Add(item: new clsProveedores.clsListaOCDetalle
                                {
                                    COD1_ART = drRen["COD1_ART"].ToString(),
                                    DES1_ART = db.stringValor("SELECT DES1_ART FROM tblCatArticulos WHERE COD1_ART = @p0", drRen["COD1_ART"].ToString()),
                                    CAN_ART = Convert.ToDecimal(drRen["CANT_PREV"].ToString()).ToString("N3"),
                                    UNIDAD = unidad1
                                });
                            }
                        }
                    }
                }
            }
        }
        catch (Exception er)
        {
            // Any exception ends the walk early. Lines already placed in either list are still
            // returned, alongside estatus 9999.
            estatus = 9999;
            mensaje = er.Message;
        }

        // This block sits after the try/catch rather than in a finally, and it runs on both the
        // success and error paths.
        OCDetalle.Mensaje = mensaje;
        OCDetalle.Estatus = estatus;
        //estos son deparados
        OCDetalle.ListaDetalleComplemento = LDetalle2;
        //estos son enteros
        OCDetalle.ListaDetalleOrdinales = LDetalle;
        return JsonConvert.SerializeObject(OCDetalle);
    }

    /// <summary>
    /// Adds a counted quantity of one article to an existing previo folio, either inserting a new
    /// line or merging into the existing one. This method has no try/catch, so bad JSON or a failed
    /// numeric conversion propagates to the caller instead of returning 9999. Exactly one statement
    /// is built and then executed at the end.
    /// </summary>
    public string AgregaArt(string Json)
    {
        clsProveedores.clsAgregaArtPrevio articulos = new clsProveedores.clsAgregaArtPrevio();
        clsProveedores.clsRespuestaOC oc = new clsProveedores.clsRespuestaOC();
        int estatus = 0;
        string mensaje = "";
        string sQuery = "";
        object[] valores = null;
        string FOL_OCOM = "";
        clsBaseDatos db = new clsBaseDatos();
        articulos = JsonConvert.DeserializeObject<clsProveedores.clsAgregaArtPrevio>(Json);

        // The order folio comes from the previo header. An unknown folio gives an empty order
        // reference, so the order lookups below find nothing.
        FOL_OCOM = db.stringValor("SELECT REF_OC FROM tblPrevioCompraEnc WHERE FOLIO = @p0", articulos.FOLIO);
        sQuery = "SELECT COD_UND, CAN_ART, COS_COM FROM tblOCOMRen WHERE FOL_OCOM = @p0 AND COD1_ART = @p1;";
        DataTable dtOC = db.datatableBD(sQuery, FOL_OCOM, articulos.COD1_ART);
        string OCCOD_UND = "";
        string OCCAN_ART = "";
        string OCCOS_COM = "";
        // If the order has several lines for the same article, the values from the last row
        // returned are the ones kept.
        foreach (DataRow dr in dtOC.Rows)
        {
            OCCOD_UND = dr["COD_UND"].ToString();
            OCCAN_ART = dr["CAN_ART"].ToString();
            OCCOS_COM = dr["COS_COM"].ToString();
        }
        // sUndSet is the article's base unit, the one whose equivalence is 1. It is stored as
        // COD_UNDART and used whenever quantities are switched to base units.
        sQuery = "SELECT COD_UND FROM tblUndCosPreArt WHERE COD1_ART = @p0 AND EQV_UND = 1";
        string sUndSet = db.stringValor(sQuery, articulos.COD1_ART);
        // COUNT(*) comes back as text, so "0" means this folio has no line for the article yet.
        if (db.stringValor("SELECT COUNT(*) FROM tblPrevioCompraRen WHERE FOLIO=@p0 AND COD1_ART=@p1;", articulos.FOLIO, articulos.COD1_ART) == "0")
        {
            // The article is on the order, so the new line also records the order's unit, quantity
            // and cost.
            if (db.stringValor("SELECT COUNT(*) FROM tblOCOMRen WHERE FOL_OCOM = @p0 AND COD1_ART = @p1; ", FOL_OCOM, articulos.COD1_ART) != "0")
            {
                string inUnidad = "";
                string inCantidad = "";
                if (OCCOD_UND != articulos.UND_PREV)
                {
                    decimal cantBase1 = Convert.ToDecimal(db.stringValor("SELECT EQV_UND FROM tblUndCosPreArt WHERE COD_UND = @p0 AND COD1_ART = @p1;", OCCOD_UND, articulos.COD1_ART));
                    decimal cantBase2 = Convert.ToDecimal(db.stringValor("SELECT EQV_UND FROM tblUndCosPreArt WHERE COD_UND = @p0 AND COD1_ART = @p1;", articulos.UND_PREV, articulos.COD1_ART));
                    cantBase1 = Convert.ToDecimal(OCCAN_ART) * cantBase1;
                    cantBase2 = Convert.ToDecimal(articulos.CANT_PREV) * cantBase2;
                    // For example, an order of 2 boxes (EQV 12) is 24 base units. A count of 3
                    // boxes is 36, which is more than 24, so the line is stored as 36 in the base
                    // unit. A count of 20 pieces stays as 20 pieces.
                    if (cantBase2 > cantBase1)
                    {
                        inUnidad = sUndSet;
                        inCantidad = cantBase2.ToString();
                    }
                    else
                    {
                        inUnidad = articulos.UND_PREV;
                        inCantidad = articulos.CANT_PREV;
                    }
                }
                else
                {
                    inUnidad = articulos.UND_PREV;
                    inCantidad = articulos.CANT_PREV;
                }
                sQuery = "INSERT INTO tblPrevioCompraRen (FOLIO, COD1_ART, COD_UNDART, UND_OC, CANT_OC, COSTO_OC, UND_PREV, CANT_PREV, COSTO_PREV) " +
                                                 "VALUES (@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8);";
                valores = new object[] { articulos.FOLIO, articulos.COD1_ART, sUndSet, OCCOD_UND, OCCAN_ART, OCCOS_COM, inUnidad, inCantidad, OCCOS_COM };
            }
            else
            {
                // For an article that is not on the order, the order columns get the literal
                // values '', 0.000 and 0.00, and the cost comes from the request.
                sQuery = "INSERT INTO tblPrevioCompraRen (FOLIO, COD1_ART, COD_UNDART, UND_OC, CANT_OC, COSTO_OC, UND_PREV, CANT_PREV, COSTO_PREV) " +
                                                 "VALUES (@p0,@p1,@p2,'',0.000,0.00,@p3,@p4,@p5);";
                valores = new object[] { articulos.FOLIO, articulos.COD1_ART, sUndSet, articulos.UND_PREV, articulos.CANT_PREV, articulos.COSTO_PREV };
            }
        }
        else
        {
            // Loops over the existing lines, but each pass overwrites sQuery and valores. Only the
            // statement built for the last row is executed.
            sQuery = "SELECT * FROM tblPrevioCompraRen WHERE FOLIO=@p0 AND COD1_ART=@p1;";
            DataTable drSQD = db.datatableBD(sQuery, articulos.FOLIO, articulos.COD1_ART);
            foreach (DataRow drSD in drSQD.Rows)
            {
                if (drSD["UND_OC"].ToString().Length > 0)
                {
                    // Same unit as already stored, so the quantities simply add. For example, 5 +
                    // 3 gives 8. The cost is copied from COSTO_OC inside the SQL.
                    if (drSD["UND_PREV"].ToString() == articulos.UND_PREV)
                    {
                        String cantidad = (Convert.ToDecimal(drSD["CANT_PREV"].ToString()) + Convert.ToDecimal(articulos.CANT_PREV)).ToString();
                        sQuery = "UPDATE tblPrevioCompraRen SET  UND_PREV = @p0,  CANT_PREV = @p1,  COSTO_PREV = COSTO_OC WHERE FOLIO=@p2 AND COD1_ART=@p3;";
                        valores = new object[] { articulos.UND_PREV, cantidad, articulos.FOLIO, articulos.COD1_ART };
                    }
                    else
                    {
                        // Different units, so the order, the existing count and the new count are
                        // each turned into base units. cantBase2 stays 0 when the stored unit is
                        // blank, as on a seeded line.
                        decimal cantBase1 = Convert.ToDecimal(db.stringValor("SELECT EQV_UND FROM tblUndCosPreArt WHERE COD_UND = @p0 AND COD1_ART = @p1;", drSD["UND_OC"].ToString(), articulos.COD1_ART));
                        decimal cantBase2 = 0;
                        decimal cantBase3 = Convert.ToDecimal(db.stringValor("SELECT EQV_UND FROM tblUndCosPreArt WHERE COD_UND = @p0 AND COD1_ART = @p1;", articulos.UND_PREV, articulos.COD1_ART));
                        cantBase1 = Convert.ToDecimal(drSD["CANT_OC"].ToString()) * cantBase1;
                        cantBase3 = Convert.ToDecimal(articulos.CANT_PREV) * cantBase3;

                        if (drSD["UND_PREV"].ToString().Length > 0)
                        {
                            cantBase2 = Convert.ToDecimal(db.stringValor("SELECT EQV_UND FROM tblUndCosPreArt WHERE COD_UND = @p0 AND COD1_ART = @p1;", drSD["UND_PREV"].ToString(), articulos.COD1_ART));
                            cantBase2 = Convert.ToDecimal(drSD["CANT_PREV"].ToString()) * cantBase2;
                        }

                        // For example, with an order of 2 boxes (EQV 12) = 24, an existing 10
                        // pieces and a new 2 boxes = 24, the total is 34. That exceeds 24, so the
                        // line becomes 34 in the base unit.
                        string SQuery_UndPREV = "";
                        string SQuery_CantPrev = "";
                        //Si el comp es mayor al conteo de OC, al igual que si excede se set a F
                        if (cantBase3 + cantBase2 > cantBase1)
                        {
                            //buscar con setfull unidad
                            SQuery_UndPREV = db.stringValor("SELECT COD_UND FROM tblUndCosPreArt WHERE COD1_ART = @p0 AND EQV_UND = 1", articulos.COD1_ART);
                            // The base unit code is placed directly into the SET text. The
                            // trailing comma lets the CANT_PREV assignment follow it. When this
                            // fragment stays empty, UND_PREV is left unchanged.
                            SQuery_UndPREV = " UND_PREV = '" + SQuery_UndPREV + "', ";
                            SQuery_CantPrev = (cantBase3 + cantBase2).ToString();
                        }
                        else if (drSD["UND_PREV"].ToString() != articulos.UND_PREV)
                        {
                            // The units differ here as well, so the combined base total is stored
                            // in the base unit even when it does not exceed the order.
                            SQuery_UndPREV = db.stringValor("SELECT COD_UND FROM tblUndCosPreArt WHERE COD1_ART = @p0 AND EQV_UND = 1", articulos.COD1_ART);
                            SQuery_UndPREV = " UND_PREV = '" + SQuery_UndPREV + "', ";
                            SQuery_CantPrev = (cantBase3 + cantBase2).ToString();
                        }
                        else
                        {
                            // This branch divides the combined base total by the order unit's
                            // equivalence and leaves UND_PREV as it is.
                            decimal cantidadBase = cantBase3 + cantBase2;
                            decimal equivalenciaOC = Convert.ToDecimal(db.stringValor("SELECT EQV_UND FROM tblUndCosPreArt WHERE COD_UND = @p0 AND COD1_ART = @p1;", drSD["UND_OC"].ToString(), articulos.COD1_ART));
                            SQuery_CantPrev = (cantidadBase / equivalenciaOC).ToString();
                        }
                        sQuery = "UPDATE tblPrevioCompraRen SET " + SQuery_UndPREV + " CANT_PREV = @p0,  COSTO_PREV = COSTO_OC  WHERE FOLIO=@p1 AND COD1_ART=@p2;";
                        valores = new object[] { SQuery_CantPrev, articulos.FOLIO, articulos.COD1_ART };
                    }
                }
                else
                {
                    //direccion de COS_PRO
                    string vaCosPreArt = "0.0";
                    // For lines not on the order, the cost is the first positive value among
                    // COS_REP, COS_UCO and COS_PRO, looked up for the stored unit. It stays "0.0"
                    // when no row or no positive value exists.
                    DataTable dtCosPreArt = db.datatableBD("SELECT COS_REP, COS_UCO, COS_PRO FROM tblUndCosPreARt WHERE COD_UND = @p0 AND COD1_ART = @p1;", drSD["UND_PREV"].ToString(), articulos.COD1_ART);
                    if (dtCosPreArt.Rows.Count > 0)
                    {

                        if (Convert.ToDecimal(dtCosPreArt.Rows[0]["COS_REP"].ToString()) > 0)
                        {
                            vaCosPreArt = dtCosPreArt.Rows[0]["COS_REP"].ToString();
                        }
                        else if (Convert.ToDecimal(dtCosPreArt.Rows[0]["COS_UCO"].ToString()) > 0)
                        {
                            vaCosPreArt = dtCosPreArt.Rows[0]["COS_UCO"].ToString();
                        }
                        else if (Convert.ToDecimal(dtCosPreArt.Rows[0]["COS_PRO"].ToString()) > 0)
                        {
                            vaCosPreArt = dtCosPreArt.Rows[0]["COS_PRO"].ToString();
                        }
                    }


                    // Same unit, so the quantities add and the looked-up cost is written.
                    if (drSD["UND_PREV"].ToString() == articulos.UND_PREV)
                    {
                        decimal cantidad = Convert.ToDecimal(drSD["CANT_PREV"].ToString()) + Convert.ToDecimal(articulos.CANT_PREV);
                        string iCant = cantidad.ToString();
                        sQuery = "UPDATE tblPrevioCompraRen SET  UND_PREV = @p0,  CANT_PREV = @p1,  COSTO_PREV = @p2  WHERE FOLIO=@p3 AND COD1_ART=@p4;";
                        valores = new object[] { articulos.UND_PREV, iCant, vaCosPreArt, articulos.FOLIO, articulos.COD1_ART };
                    }
                    else
                    {
                        // Different units, so both quantities go to base units and the line
                        // switches to the base unit. For example, 5 pieces plus 1 box (EQV 12)
                        // gives 17 in the base unit.
                        decimal cantBase1 = Convert.ToDecimal(db.stringValor("SELECT EQV_UND FROM tblUndCosPreArt WHERE COD_UND = @p0 AND COD1_ART = @p1;", drSD["UND_PREV"].ToString(), articulos.COD1_ART));
                        decimal cantBase3 = Convert.ToDecimal(db.stringValor("SELECT EQV_UND FROM tblUndCosPreArt WHERE COD_UND = @p0 AND COD1_ART = @p1;", articulos.UND_PREV, articulos.COD1_ART));

                        cantBase1 = Convert.ToDecimal(drSD["CANT_PREV"].ToString()) * cantBase1;
                        cantBase3 = Convert.ToDecimal(articulos.CANT_PREV) * cantBase3;

                        string SQuery_UndPREV = db.stringValor("SELECT COD_UND FROM tblUndCosPreArt WHERE COD1_ART = @p0 AND EQV_UND = 1", articulos.COD1_ART);
                        sQuery = "UPDATE tblPrevioCompraRen SET  UND_PREV = @p0,  CANT_PREV = @p1,  COSTO_PREV = @p2  WHERE FOLIO=@p3 AND COD1_ART=@p4;";
                        valores = new object[] { SQuery_UndPREV, cantBase1 + cantBase3, vaCosPreArt, articulos.FOLIO, articulos.COD1_ART };
                    }
                }
            }
        }
        // The single statement built above is executed with its positional values. If it fails,
        // estatus becomes 1 and the message includes the database text and the SQL itself.
        bool bEjecuta = db.ejecuta(sQuery, valores);
        if (!bEjecuta)
        {
            estatus = 1;
            mensaje = "No se pudo guardar el artículo. " + Environment.NewLine + db.mensaje + Environment.NewLine + sQuery;
        }

        oc.Mensaje = mensaje;
        oc.Estatus = estatus;
        return JsonConvert.SerializeObject(oc);
    }

    /// <summary>
    /// Starts a new previo from a purchase order and records the first counted article. It inserts
    /// a header with ESTATUS 11, copies every order line as a placeholder with a blank UND_PREV and
    /// zero count, and then fills or adds the counted article. The new folio is returned so later
    /// calls can add to it.
    /// </summary>
    public string AgregaPrimerArt1(string Json)
    {
        clsProveedores.clsAgregaPrimerArt artInicial = new clsProveedores.clsAgregaPrimerArt();
        clsProveedores.clsRespuestaOC respuesta = new clsProveedores.clsRespuestaOC();
        string mensaje = "";
        int estatus = 0;
        string sQuery = "";
        object[] valores = null;
        string Folio = "";
        clsBaseDatos db = new clsBaseDatos();
        try
        {
            artInicial = JsonConvert.DeserializeObject<clsProveedores.clsAgregaPrimerArt>(Json);
            // The folio is taken before the insert, so a failed insert still uses up a counter
            // value.
            Folio = GeneraFolioEnPrevioRecepcion();
            // ESTATUS is written as 11, the held state that ConsultarProveedor and DespliegaOC
            // look for. COD_USU and USU_FIN start blank.
            sQuery = "INSERT INTO tblPrevioCompraEnc (FOLIO, REF_OC, ID_HH, COD_PROV, COD_ALM, FEC_PREV, FEC_REC, HORA_INI, HORA_FIN, ESTATUS, USU_HH, COD_USU, USU_FIN) VALUES (@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,11,@p9,'','');";
            // The start and end date are both today as yyyy-MM-dd, and both times are now as
            // HH:mm:ss.
            bool bEjecuta = db.ejecuta(sQuery, Folio, artInicial.REF_DOC, artInicial.ID_HH, artInicial.COD_PROV, artInicial.COD_ALM, DateTime.Now.ToString("yyyy-MM-dd"), DateTime.Now.ToString("yyyy-MM-dd"), DateTime.Now.ToString("HH:mm:ss"), DateTime.Now.ToString("HH:mm:ss"), artInicial.USU_HH);
            if (bEjecuta)
            {
                    sQuery = "SELECT * FROM tblOCOMRen WHERE FOL_OCOM = @p0";

                    DataTable drArt = db.datatableBD(sQuery, artInicial.REF_DOC);

                    // Each order line becomes a placeholder with the order's unit, quantity and
                    // cost and a blank counted unit. The result of each insert is not checked.
                    foreach (DataRow dr in drArt.Rows)
                    {
                        string QCODUND = db.stringValor("SELECT COD_UND FROM tblUndCosPreArt WHERE COD1_ART = @p0 AND EQV_UND = 1", dr["COD1_ART"].ToString());
                        sQuery = "INSERT INTO tblPrevioCompraRen (FOLIO, COD1_ART, COD_UNDART, UND_OC, CANT_OC, COSTO_OC, UND_PREV, CANT_PREV, COSTO_PREV) " +
                                                        "VALUES (@p0, @p1, @p2, @p3, @p4, @p5, '', 0, 0);";

                        db.ejecuta(sQuery, Folio, dr["COD1_ART"].ToString(), QCODUND, dr["COD_UND"].ToString(), dr["CAN_ART"].ToString(), dr["COS_COM"].ToString());
                    }

                    //Buscamos los datos de OC y del articulo en específico para calcula las cantidades****************************

                    clsProveedores.clsAgregaArtPrevio art = artInicial.Articulo;
                    // As in AgregaArt, if the order has several lines for the article, the last
                    // row's unit, quantity and cost are kept.
                    sQuery = "SELECT COD_UND, CAN_ART, COS_COM FROM tblOCOMRen WHERE FOL_OCOM = @p0 AND COD1_ART = @p1;";
                    DataTable dtOC = db.datatableBD(sQuery, artInicial.REF_DOC, art.COD1_ART);
                    string OCCOD_UND = "";
                    string OCCAN_ART = "";
                    string OCCOS_COM = "";
                    foreach (DataRow dr in dtOC.Rows)
                    {
                        OCCOD_UND = dr["COD_UND"].ToString();
                        OCCAN_ART = dr["CAN_ART"].ToString();
                        OCCOS_COM = dr["COS_COM"].ToString();
                    }

                    string sUnidadSet = db.stringValor("SELECT COD_UND FROM tblUndCosPreArt WHERE COD1_ART = @p0 AND EQV_UND = 1", art.COD1_ART);
                string inUnidad = "";
                string inCantidad = "";
                // This counts placeholder rows with a blank counted unit. Every order line was
                // just seeded that way, so "0" means the article is not on the order.
                if (db.stringValor("SELECT COUNT(*) FROM tblPrevioCompraRen WHERE FOLIO=@p0 AND COD1_ART=@p1 AND UND_PREV='';", Folio, art.COD1_ART) == "0")
                {
                    if (db.stringValor("SELECT COUNT(*) FROM tblOCOMRen WHERE FOL_OCOM = @p0 AND COD1_ART = @p1; ", artInicial.REF_DOC, art.COD1_ART) != "0")
                    {
                        // The conversion follows AgregaArt. A count that exceeds the order in base
                        // units is stored in the base unit, and anything else keeps the counted
                        // unit.
                        if (OCCOD_UND != art.UND_PREV)
                        {
                            decimal cantBase1 = Convert.ToDecimal(db.stringValor("SELECT EQV_UND FROM tblUndCosPreArt WHERE COD_UND = @p0 AND COD1_ART = @p1;", OCCOD_UND, art.COD1_ART));
                            decimal cantBase2 = Convert.ToDecimal(db.stringValor("SELECT EQV_UND FROM tblUndCosPreArt WHERE COD_UND = @p0 AND COD1_ART = @p1;", art.UND_PREV, art.COD1_ART));
                            cantBase1 = Convert.ToDecimal(OCCAN_ART) * cantBase1;
                            cantBase2 = Convert.ToDecimal(art.CANT_PREV) * cantBase2;
                            if (cantBase2 > cantBase1)
                            {
                                inUnidad = sUnidadSet;
                                inCantidad = cantBase2.ToString();
                            }
                            else
                            {
                                inUnidad = art.UND_PREV;
                                inCantidad = art.CANT_PREV;
                            }
                        }
                        else
                        {
                            inUnidad = art.UND_PREV;
                            inCantidad = art.CANT_PREV;
                        }

                        sQuery = "INSERT INTO tblPrevioCompraRen (FOLIO, COD1_ART, COD_UNDART, UND_OC, CANT_OC, COSTO_OC, UND_PREV, CANT_PREV, COSTO_PREV) " +
                                                        "VALUES (@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8);";
                        // Unlike AgregaArt, which uses the order cost, this INSERT takes
                        // COSTO_PREV from the request.
                        valores = new object[] { Folio, art.COD1_ART, sUnidadSet, OCCOD_UND, OCCAN_ART, OCCOS_COM, inUnidad, inCantidad, art.COSTO_PREV };
                    }
                    else
                    {
                        sQuery = "INSERT INTO tblPrevioCompraRen (FOLIO, COD1_ART, COD_UNDART, UND_OC, CANT_OC, COSTO_OC, UND_PREV, CANT_PREV, COSTO_PREV) " +
                                                        "VALUES (@p0,@p1,@p2,'',0,0,@p3,@p4,@p5);";
                        valores = new object[] { Folio, art.COD1_ART, sUnidadSet, art.UND_PREV, art.CANT_PREV, art.COSTO_PREV };
                    }
                }
                else
                {
                    inCantidad = art.CANT_PREV;
                    inUnidad = art.UND_PREV;
                    // Fills in the seeded placeholder. Only the row whose UND_PREV is still blank
                    // is targeted. The cost is copied from COSTO_OC in the SQL.
                    sQuery = "UPDATE tblPrevioCompraRen SET  UND_PREV = @p0,  CANT_PREV = @p1,  COSTO_PREV = COSTO_OC WHERE FOLIO=@p2 AND COD1_ART=@p3 AND UND_PREV=''";
                    valores = new object[] { inUnidad, inCantidad, Folio, art.COD1_ART };
                }


                bEjecuta = db.ejecuta(sQuery, valores);
                if (!bEjecuta)
                {
                    // estatus 2 means the header was created but the article could not be saved.
                    // The folio is still returned.
                    estatus = 2;
                    mensaje = "No se pudo guardar el artículo. ";
                }
            }
            else
            {
                // estatus 1 means the header insert itself failed.
                estatus = 1;
                mensaje = "No se pudo generar el previo de compra. ";
            }
        }
        catch (Exception er)
        {
            estatus = 9999;
            mensaje = er.Message;
        }

        respuesta.Mensaje = mensaje;
        respuesta.Estatus = estatus;
        // Folio is returned whenever it was generated, even after a later failure. It stays empty
        // only if the folio generation or deserialization threw first.
        respuesta.Folio = Folio;
        return JsonConvert.SerializeObject(respuesta);
    }

    /// <summary>
    /// Adds one counted article to a previo, creating the previo first when the request carries no
    /// FOLIO. When the folio has no lines yet, every purchase order line is seeded as a
    /// placeholder. The column values are then computed by datosParaGuardar and written with one
    /// INSERT or UPDATE that takes nine positional values. Response codes: 1 means the header could
    /// not be created, 2 means the line could not be saved, 9999 means an exception.
    /// </summary>
    public string AgregaArticulo(string Json)
    {
        try
        {
            // Overwrites a log file with the raw request on every call. Any failure to write is
            // ignored.
            File.WriteAllText("C:\\temp\\AgregaArt.txt", "Json:  " + Json + Environment.NewLine);
        }
        catch { }

        clsProveedores.clsAgregaPrimerArt artInicial = new clsProveedores.clsAgregaPrimerArt();
        clsProveedores.clsRespuestaOC respuesta = new clsProveedores.clsRespuestaOC();
        string mensaje = "";
        int estatus = 0;
        string sQuery = "";
        string Folio = "";
        clsBaseDatos db = new clsBaseDatos();
        try
        {
            artInicial = JsonConvert.DeserializeObject<clsProveedores.clsAgregaPrimerArt>(Json);
            
            bool bEjecuta;
            
                // A null FOLIO throws here and ends with 9999. An empty FOLIO creates a new header
                // with ESTATUS 11.
                if (artInicial.FOLIO.Length > 0)
                    Folio = artInicial.FOLIO;
                else
                {
                    Folio = GeneraFolioEnPrevioRecepcion();
                    sQuery = "INSERT INTO tblPrevioCompraEnc (FOLIO, REF_OC, ID_HH, COD_PROV, COD_ALM, FEC_PREV, FEC_REC, HORA_INI, HORA_FIN, ESTATUS, USU_HH, COD_USU, USU_FIN) VALUES (@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,11,@p9,'','');";
                    bEjecuta = db.ejecuta(sQuery, Folio, artInicial.REF_DOC, artInicial.ID_HH, artInicial.COD_PROV, artInicial.COD_ALM, DateTime.Now.ToString("yyyy-MM-dd"), DateTime.Now.ToString("yyyy-MM-dd"), DateTime.Now.ToString("HH:mm:ss"), DateTime.Now.ToString("HH:mm:ss"), artInicial.USU_HH);
                    if (!bEjecuta)
                    {
                        estatus = 1;
                        mensaje = "No se pudo generar el previo de compra. ";
                    }
                }

            // The rest runs only when the folio was supplied or the header insert succeeded.
            if (estatus == 0)
            {
                //Si no hay datos en previos
                sQuery = "SELECT COUNT(*) FROM tblPrevioCompraRen WHERE FOLIO = @p0;";
                // COUNT(*) comes back as text. "0" means nothing has been recorded for this folio
                // yet.
                string previos = db.stringValor(sQuery, Folio);

                if (previos == "0")
                {
                    //Se busca el Orden de compra para jalar los datos de las liena
                    sQuery = "SELECT * FROM tblOCOMRen WHERE FOL_OCOM = @p0";
                    // Seeds order lines only on the first article of a folio. Later calls find
                    // lines already present and skip this step.
                    DataTable dtArt = db.datatableBD(sQuery, artInicial.REF_DOC);

                    foreach (DataRow drA in dtArt.Rows)
                    {
                        string QCODUND = db.stringValor("SELECT COD_UND FROM tblUndCosPreArt WHERE COD1_ART = @p0 AND EQV_UND = 1", drA["COD1_ART"].ToString());

                        sQuery = "INSERT INTO tblPrevioCompraRen (FOLIO, COD1_ART, COD_UNDART, UND_OC, CANT_OC, COSTO_OC, UND_PREV, CANT_PREV, COSTO_PREV) " +
                                                         "VALUES (@p0, @p1, @p2, @p3, @p4, @p5, '', 0, 0);";
                        // Each placeholder has a blank UND_PREV and zero count and cost. The
                        // result of each insert is ignored.
                        db.ejecuta(sQuery, Folio, drA["COD1_ART"].ToString(), QCODUND, drA["COD_UND"].ToString(), drA["CAN_ART"].ToString(), drA["COS_COM"].ToString());
                    }                   
                }

                clsProveedores.clsAgregaArtPrevio art = artInicial.Articulo;
                //Buscamos los datos de OC y del articulo en específico para calcula las cantidades****************************
                sQuery = "SELECT COD_UND, CAN_ART, COS_COM FROM tblOCOMRen WHERE FOL_OCOM = @p0 AND COD1_ART=@p1;";
                // This reads the order data for the article being counted. The last row wins if
                // the order repeats the article.
                DataTable dtOC = db.datatableBD(sQuery, artInicial.REF_DOC, art.COD1_ART);
                string OCCOD_UND = "";
                // These defaults let datosParaGuardar convert the text when the article is not on
                // the order. The empty OCCOD_UND sends it down the branch that has no order unit.
                string OCCAN_ART = "0.00";
                string OCCOS_COM = "0.00";
                foreach (DataRow dr in dtOC.Rows)
                {
                    OCCOD_UND = dr["COD_UND"].ToString();
                    OCCAN_ART = dr["CAN_ART"].ToString();
                    OCCOS_COM = dr["COS_COM"].ToString();
                }

                // The folio has no line for this article, so a new line is inserted. Both branches
                // call datosParaGuardar the same way and differ only in the SQL.
                if (db.stringValor("SELECT COUNT(*) FROM tblPrevioCompraRen WHERE FOLIO=@p0 AND COD1_ART=@p1;", Folio, art.COD1_ART) == "0")
                {
                    if (db.stringValor("SELECT COUNT(*) FROM tblOCOMRen WHERE FOL_OCOM = @p0 AND COD1_ART = @p1; ", artInicial.REF_DOC, art.COD1_ART) != "0")
                    {
                        datosParaGuardar(art.COD1_ART, OCCAN_ART, OCCOS_COM, OCCOD_UND, art.UND_PREV, art.CANT_PREV, true);

                        sQuery = "INSERT INTO tblPrevioCompraRen (FOLIO, COD1_ART, COD_UNDART, UND_OC, CANT_OC, COSTO_OC, UND_PREV, CANT_PREV, COSTO_PREV) " +
                                                        "VALUES (@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8);";
                    }
                    else
                    {
                        datosParaGuardar(art.COD1_ART, OCCAN_ART, OCCOS_COM, OCCOD_UND, art.UND_PREV, art.CANT_PREV, true);

                        // This INSERT writes literals for the order columns. It skips @p3 to @p5
                        // even though the same nine values are passed.
                        sQuery = "INSERT INTO tblPrevioCompraRen (FOLIO, COD1_ART, COD_UNDART, UND_OC, CANT_OC, COSTO_OC, UND_PREV, CANT_PREV, COSTO_PREV) " +
                                                        "VALUES (@p0,@p1,@p2,'',0,0,@p6,@p7,@p8);";
                    }
                }
                else
                {
                    // Reads the stored unit and count so datosParaGuardar can merge the new count
                    // into them.
                    string UND_PREV_SAVE = db.stringValor("SELECT UND_PREV FROM tblPrevioCompraRen WHERE FOLIO=@p0 AND COD1_ART=@p1", Folio, art.COD1_ART);
                    string CANT_PREV_SAVE = db.stringValor("SELECT CANT_PREV FROM tblPrevioCompraRen WHERE FOLIO=@p0 AND COD1_ART=@p1", Folio, art.COD1_ART);

                    // The stored values go in as UND_PREV and CANT_PREV, and the request's values
                    // go in as JSON_CANT_PREV and JSON_UND_PREV. Inserta false selects the merge
                    // rules.
                    datosParaGuardar(art.COD1_ART, OCCAN_ART, OCCOS_COM, OCCOD_UND, UND_PREV_SAVE, CANT_PREV_SAVE, false, art.CANT_PREV, art.UND_PREV);

                    CANT_PREV_SAVE = art.CANT_PREV;
                    UND_PREV_SAVE = art.UND_PREV;
                    // The UPDATE references @p6 to @p8 for the new values and @p0 and @p1 for the
                    // key, all from the shared nine-value array.
                    sQuery = "UPDATE tblPrevioCompraRen SET  UND_PREV = @p6,  CANT_PREV = @p7,  COSTO_PREV = @p8  WHERE FOLIO=@p0 AND COD1_ART=@p1";
                }
                // datos was filled by the datosParaGuardar call on whichever path led here, so its
                // values match this article.
                bEjecuta = db.ejecuta(sQuery, Folio, art.COD1_ART, datos.COD_UNDART, datos.UND_OC, datos.CANT_OC, datos.COSTO_OC, datos.UND_PREV, datos.CANT_PREV, datos.COSTO_PREV);
                if (!bEjecuta)
                {
                    estatus = 2;
                    mensaje = "No se pudo guardar el artículo. ";


                    //solo si persiste la falla
                    try
                    {
                        // Writes the failing SQL and database message to a second log file. Errors
                        // writing it are ignored.
                        string merror = "C:\\temp\\MensajeAgregaArt.txt";
                        File.WriteAllText(merror, "sentencia:  " + sQuery + Environment.NewLine + "Mensaje:  " + db.mensaje + Environment.NewLine);
                    }
                    catch { }
                }
            }
        }
        catch (Exception er)
        {
            estatus = 9999;
            mensaje = er.Message;
        }

        respuesta.Mensaje = mensaje;
        respuesta.Estatus = estatus;
        respuesta.Folio = Folio;
        return JsonConvert.SerializeObject(respuesta);
    }

    /// <summary>
    /// Computes the column values for one previo line and stores them in datos. With Inserta true,
    /// the counted quantity keeps its unit unless, in base units, it exceeds the order, in which
    /// case it switches to the base unit. With Inserta false, UND_PREV and CANT_PREV are the stored
    /// values and the JSON_* arguments are the new count to merge in. Their "0" defaults only make
    /// sense for inserts. COSTO_PREV is set last from the order cost or the unit's cost columns.
    /// </summary>
    private void datosParaGuardar(string COD1_ART, string CANT_OC, string COSTO_OC, string UND_OC, string UND_PREV, string CANT_PREV, bool Inserta, string JSON_CANT_PREV = "0", string JSON_UND_PREV = "0")
    {
        datos = new clsClases.clsDatosParaGuardar();
        datos.UND_OC = UND_OC;
        datos.CANT_OC = CANT_OC;
        datos.COSTO_OC = COSTO_OC;

        clsBaseDatos db = new clsBaseDatos();
        // This looks up the base unit (EQV_UND = 1). Both branches use it when a quantity is
        // switched to base units.
        string sUnidadSet = db.stringValor("SELECT COD_UND FROM tblUndCosPreArt WHERE COD1_ART = @p0 AND EQV_UND = 1", COD1_ART);
        datos.COD_UNDART = sUnidadSet;

        if (Inserta)
        {
            // An empty order unit means the article is not on the order, so the count is stored
            // exactly as received.
            if (UND_OC.Length > 0)
            {
                if (UND_OC != UND_PREV)
                {
                    decimal cantBase1 = Convert.ToDecimal(db.stringValor("SELECT EQV_UND FROM tblUndCosPreArt WHERE COD_UND = @p0 AND COD1_ART = @p1;", UND_OC, COD1_ART));
                    decimal cantBase2 = Convert.ToDecimal(db.stringValor("SELECT EQV_UND FROM tblUndCosPreArt WHERE COD_UND = @p0 AND COD1_ART = @p1;", UND_PREV, COD1_ART));
                    cantBase1 = Convert.ToDecimal(CANT_OC) * cantBase1;
                    cantBase2 = Convert.ToDecimal(CANT_PREV) * cantBase2;
                    // For example, an order of 2 boxes (EQV 12) is 24. A count of 30 pieces (EQV
                    // 1) exceeds it, giving the base unit and "30". A count of 20 pieces stays as
                    // 20 pieces.
                    if (cantBase2 > cantBase1)
                    {
                        datos.UND_PREV = sUnidadSet;
                        datos.CANT_PREV = cantBase2.ToString();
                    }
                    else
                    {
                        datos.UND_PREV = UND_PREV;
                        datos.CANT_PREV = CANT_PREV;
                    }
                }
                else
                {
                    datos.UND_PREV = UND_PREV;
                    datos.CANT_PREV = CANT_PREV;
                }
            }
            else
            {
                datos.UND_PREV = UND_PREV;
                datos.CANT_PREV = CANT_PREV;
            }
        }
        else
        {
            // Merge branch. cant1 holds the new count in base units, and cant2 holds the order in
            // base units.
            decimal cantLocPrev = 0;
            decimal cantLocOC = 0;
            decimal cantLocJSONUnd = 0;
            decimal cantLocJSONCant = 0;
            decimal cant1 = 0;
            decimal cant2 = 0;
          
            // JSON_UND_PREV must name a unit the article has. Otherwise the lookup text cannot be
            // converted and the exception reaches AgregaArticulo's 9999 path.
            cantLocJSONUnd = Convert.ToDecimal(db.stringValor("SELECT EQV_UND FROM tblUndCosPreArt WHERE COD_UND = @p0 AND COD1_ART = @p1;", JSON_UND_PREV, COD1_ART));
            cant1 = Convert.ToDecimal(JSON_CANT_PREV) * cantLocJSONUnd;
            
            sUnidadSet = db.stringValor("SELECT COD_UND FROM tblUndCosPreArt WHERE COD1_ART = @p0 AND EQV_UND = 1", COD1_ART);
            
            if (UND_PREV.Length > 0)
            {
                cantLocPrev = Convert.ToDecimal(db.stringValor("SELECT EQV_UND FROM tblUndCosPreArt WHERE COD_UND = @p0 AND COD1_ART = @p1;", UND_PREV, COD1_ART));
                cantLocJSONCant = Convert.ToDecimal(CANT_PREV) * cantLocPrev;

                // Different units, so the line switches to the base unit holding stored base plus
                // new base. For example, a stored 1 box (EQV 12) plus 5 pieces gives 17.
                if (JSON_UND_PREV != UND_PREV)
                {
                    datos.UND_PREV = sUnidadSet;
                    datos.CANT_PREV = (cantLocJSONCant + cant1).ToString();
                }
                else
                {
                    datos.UND_PREV = UND_PREV;

                    // Same unit, so the counts add in that unit. The check below can still move
                    // the sum to the base unit.
                    datos.CANT_PREV = (Convert.ToDecimal(CANT_PREV) + Convert.ToDecimal(JSON_CANT_PREV)).ToString();

                    // When the order is in another unit, the sum is compared in base units. For
                    // example, an order of 1 box (EQV 12) is 12. A stored 1 pack (EQV 6) plus 2
                    // packs is 3 packs, or 18, which exceeds 12, so the result is the base unit
                    // with "18".
                    if (UND_OC.Length > 0 && UND_OC != datos.UND_PREV)
                    {
                        cantLocOC = Convert.ToDecimal(db.stringValor("SELECT EQV_UND FROM tblUndCosPreArt WHERE COD_UND = @p0 AND COD1_ART = @p1;", UND_OC, COD1_ART));
                        cant2 = Convert.ToDecimal(CANT_OC) * cantLocOC;

                        cantLocJSONUnd = Convert.ToDecimal(db.stringValor("SELECT EQV_UND FROM tblUndCosPreArt WHERE COD_UND = @p0 AND COD1_ART = @p1;", datos.UND_PREV, COD1_ART));
                        cant1 = Convert.ToDecimal(datos.CANT_PREV) * cantLocJSONUnd;

                        // A sum that does not exceed the order stays in the counted unit, with the
                        // same sum as computed above.
                        if (cant2 >= cant1)
                        {
                            datos.UND_PREV = UND_PREV;
                            datos.CANT_PREV = (Convert.ToDecimal(CANT_PREV) + Convert.ToDecimal(JSON_CANT_PREV)).ToString();
                        }
                        else
                        {
                            datos.UND_PREV = sUnidadSet;
                            datos.CANT_PREV = cant1.ToString();
                        }
                    }
                }
            }
            else
            {
                // The stored unit is blank, which means a seeded placeholder. With no order unit
                // either, this method assigns nothing to datos.UND_PREV or datos.CANT_PREV.
                if (UND_OC.Length > 0)
                {
                    cantLocOC = Convert.ToDecimal(db.stringValor("SELECT EQV_UND FROM tblUndCosPreArt WHERE COD_UND = @p0 AND COD1_ART = @p1;", UND_OC, COD1_ART));
                    cant2 = Convert.ToDecimal(CANT_OC) * cantLocOC;

                    if (UND_OC != JSON_UND_PREV)
                    {
                        // For example, an order of 2 boxes (EQV 12) is 24. A new count of 30
                        // pieces is 30, and 24 - 30 < 0, so the line takes the base unit with
                        // "30". A count of 20 pieces keeps its own unit.
                        if ((cant2 - cant1) >= 0)
                        {
                            datos.UND_PREV = JSON_UND_PREV;
                            datos.CANT_PREV = JSON_CANT_PREV;
                        }
                        else
                        {
                            datos.UND_PREV = sUnidadSet;
                            datos.CANT_PREV = cant1.ToString();
                        }
                    }
                    else
                    {
                        // The new count is in the same unit as the order, so it is taken exactly
                        // as given.
                        datos.UND_PREV = JSON_UND_PREV;
                        datos.CANT_PREV = JSON_CANT_PREV;
                    }
                }
            }
        }

        // A positive order cost always wins. COSTO_OC must be numeric text, which is why
        // AgregaArticulo defaults it to "0.00".
        decimal PRE = Convert.ToDecimal(COSTO_OC);
        if (PRE > 0)
        {
            datos.COSTO_PREV = COSTO_OC;
        }
        else
        {
            // Otherwise the first positive value among COS_REP, COS_UCO and COS_PRO is used,
            // looked up for the UND_PREV argument. When updating, that is the previously stored
            // unit. If nothing is positive, COSTO_PREV is left unset.
            DataTable dtCosPreArt = db.datatableBD("SELECT COS_REP, COS_UCO, COS_PRO FROM tblUndCosPreARt WHERE COD_UND = @p0 AND COD1_ART = @p1;", UND_PREV, COD1_ART);
            if (dtCosPreArt.Rows.Count > 0)
            {
                if (Convert.ToDecimal(dtCosPreArt.Rows[0]["COS_REP"].ToString()) > 0)
                {
                    datos.COSTO_PREV = dtCosPreArt.Rows[0]["COS_REP"].ToString();
                }
                else if (Convert.ToDecimal(dtCosPreArt.Rows[0]["COS_UCO"].ToString()) > 0)
                {
                    datos.COSTO_PREV = dtCosPreArt.Rows[0]["COS_UCO"].ToString();
                }
                else if (Convert.ToDecimal(dtCosPreArt.Rows[0]["COS_PRO"].ToString()) > 0)
                {
                    datos.COSTO_PREV = dtCosPreArt.Rows[0]["COS_PRO"].ToString();
                }
            }
        }
    }

    /// <summary>
    /// Returns how much of a backorder is still outstanding, expressed in the backorder's own unit.
    /// Both quantities are turned into base units with their EQV_UND, subtracted, and divided back
    /// by the backorder unit's equivalence.
    /// </summary>
    private decimal funcionBackorder(decimal backorder, string COD_UND_BO, string COD1_ART, string UND_PREV, decimal CANT_PREV)
    {
        clsBaseDatos db = new clsBaseDatos();

        decimal eqIngresa = Convert.ToDecimal(db.stringValor("SELECT EQV_UND FROM tblUndCosPreArt WHERE COD_UND = @p0 AND COD1_ART = @p1;", COD_UND_BO, COD1_ART));
        decimal resp1 = backorder * eqIngresa;

        decimal sqEquiv = Convert.ToDecimal(db.stringValor("SELECT EQV_UND FROM tblUndCosPreArt WHERE COD_UND = @p0 AND COD1_ART = @p1;", UND_PREV, COD1_ART));
        decimal resp2 = CANT_PREV * sqEquiv;

        // For example, 10 boxes (EQV 12) with 24 pieces received gives (120 - 24)/12 = 8.
        // Receiving more than was backordered gives a negative value: 150 pieces gives -2.5. An
        // equivalence of zero for the backorder unit throws DivideByZeroException.
        return (resp1 - resp2) / eqIngresa;
    }

    /// <summary>
    /// Checks that the serial exists in the local tblSeries and then forwards the whole request
    /// JSON to the remote certificates service. The service's Codigo and Mensaje are returned as
    /// the result. With no try/catch, a bad body, an unreachable service or a non-numeric Codigo
    /// throws to the caller.
    /// </summary>
    public string ValidaSerial(string Json)
    {
        clsBaseDatos db = new clsBaseDatos();
        clsClases.clsSerialActivacion serieGeneral = JsonConvert.DeserializeObject<clsClases.clsSerialActivacion>(Json);

        string SQuery = " SELECT COUNT(*) FROM tblSeries WHERE SERIE = @p0;";
        // COUNT(*) comes back as text, so any value other than "0" counts as found, including
        // duplicate serials.
        string cntResul = db.stringValor(SQuery, serieGeneral.Serie);
        clsClases.clsRespValidaSerie respValidaSerie = new clsClases.clsRespValidaSerie();
        clsClases.clsRespuesta clsresp = new clsClases.clsRespuesta();

        if (cntResul != "0")
        {
            ServiceClient wsObj = new ServiceClient();
            string elJson = wsObj.ValidaSerialRecepcionEnAlmacen(Json);

            respValidaSerie = JsonConvert.DeserializeObject<clsClases.clsRespValidaSerie>(elJson);

            // Codigo must be integer text. It becomes Estatus unchanged.
            clsresp.Estatus = Convert.ToInt32(respValidaSerie.Codigo);
            clsresp.Mensaje = respValidaSerie.Mensaje;
        }
        else
        {
            // 999 is returned only when the serial is missing locally. In that case the remote
            // service is not called.
            clsresp.Estatus = 999;
            clsresp.Mensaje = "No existe la serie.";
        }
        return JsonConvert.SerializeObject(clsresp);
    }

    /// <summary>
    /// Reduces the counted quantity of an article on a folio by the amount in the request, but only
    /// when the request's unit matches the stored UND_PREV exactly. A unit mismatch changes nothing
    /// and still returns estatus 0.
    /// </summary>
    public string BorrarArt(string Json)
    {
        try
        {
            // Overwrites a log file with the raw request on each call, and ignores any failure to
            // write it.
            File.WriteAllText("C:\\temp\\BorraArt.txt", "Json:  " + Json + Environment.NewLine);
        }
        catch { }

        clsBaseDatos db = new clsBaseDatos();
        clsProveedores.clsAgregaArtPrevio articulos = new clsProveedores.clsAgregaArtPrevio();
        clsProveedores.clsRespuestaOC oc = new clsProveedores.clsRespuestaOC();
        int estatus = 0;
        string mensaje = "";
        string sQuery = "";
        string sFolio = "";

        try
        {
            articulos = JsonConvert.DeserializeObject<clsProveedores.clsAgregaArtPrevio>(Json);

            sQuery = "SELECT * FROM tblPrevioCompraRen WHERE FOLIO = @p0 AND  COD1_ART = @p1";
            DataTable Lineas = db.datatableBD(sQuery, articulos.FOLIO, articulos.COD1_ART);

            foreach (DataRow drLinea in Lineas.Rows)
            {
                if (drLinea["UND_PREV"].ToString() == articulos.UND_PREV)
                {
                    // For example, a stored 10 minus a requested 3 stores 7. The subtraction has
                    // no lower bound, so removing more than was counted stores a negative
                    // quantity.
                    decimal cantidadRestante = Convert.ToDecimal(drLinea["CANT_PREV"].ToString()) - Convert.ToDecimal(articulos.CANT_PREV);
                    sQuery = "UPDATE tblPrevioCompraRen SET CANT_PREV = @p0 WHERE FOLIO = @p1 AND  COD1_ART = @p2";
                    // The UPDATE's return value is not checked, so a failed write still returns
                    // estatus 0.
                    db.ejecuta(sQuery, cantidadRestante, articulos.FOLIO, articulos.COD1_ART);
                }
            }
        }
        catch (Exception er)
        {
            estatus = 9999;
            mensaje = er.Message;
        }

        oc.Mensaje = mensaje;
        oc.Estatus = estatus;
        // sFolio is never assigned, so Folio in the response is always empty.
        oc.Folio = sFolio;
        return JsonConvert.SerializeObject(oc);
    }

    /// <summary>
    /// Asks the remote service for the status of an activation serial and maps the reply into the
    /// Estatus and Mensaje that Login checks. Estatus 0 means usable. Any other value is passed
    /// back to the caller as a refusal.
    /// </summary>
    public string ValidaStsSerial(string serialActivacion)
    {
        clsClases.clsLoginSerialActivacion validaSerialAutorizacion = new clsClases.clsLoginSerialActivacion();
        ServiceClient wsObj = new ServiceClient();

        validaSerialAutorizacion.SerialActivacion = serialActivacion;

        string elJson = JsonConvert.SerializeObject(validaSerialAutorizacion);
        clsClases.clsRespValidaSts respValidaSts = new clsClases.clsRespValidaSts();

        // The request is a clsLoginSerialActivacion serialized to JSON, not the raw serial.
        string elJsonRSP = wsObj.ValidaSerialEstatusRecepcionEnAlmacen(elJson);
        respValidaSts = JsonConvert.DeserializeObject<clsClases.clsRespValidaSts>(elJsonRSP);
        clsClases.clsRespuesta respuesta = new clsClases.clsRespuesta();
        if (respValidaSts.Codigo == "0")
        {
            // For example, Codigo "0" with Estatus "0" gives Estatus 1 and the status name as the
            // message. Codigo "0" with any other Estatus gives Convert.ToInt32("0") = 0, which
            // means valid.
            if (respValidaSts.Estatus == "0")
            {
                respuesta.Estatus = 1;
                respuesta.Mensaje = respValidaSts.NombreEstatus;
            }
            else
            {
                respuesta.Estatus = Convert.ToInt32(respValidaSts.Codigo);
                respuesta.Mensaje = respValidaSts.Mensaje;
            }
        }
        else
        {
            // A non-zero Codigo is returned as the status code with the service's message.
            // Non-numeric text throws.
            respuesta.Estatus = Convert.ToInt32(respValidaSts.Codigo);
            respuesta.Mensaje = respValidaSts.Mensaje;
        }
        return JsonConvert.SerializeObject(respuesta);
    }

    /// <summary>
    /// Puts a previo back into ESTATUS 11, the held state new previos start in. ConsultarProveedor
    /// and DespliegaOC list previos in this state. Dates and times are not changed.
    /// </summary>
    public string RetencionRecepcion(string sFolio)
    {
        clsBaseDatos db = new clsBaseDatos();
        int estatus = 0;
        string mensaje = "";

        clsProveedores.clsRespuestaOC respuesta = new clsProveedores.clsRespuestaOC();
        try
        {
            string Query = "UPDATE tblPrevioCompraEnc SET ESTATUS = 11 WHERE FOLIO = @p0;";
            // A false return from ejecuta gives estatus 1 with the database message. An exception
            // gives 9999.
            if (!db.ejecuta(Query, sFolio))
            {
                estatus = 1;
                mensaje = db.mensaje;
            }
        }
        catch (Exception er)
        {
            estatus = 9999;
            mensaje = er.Message;
        }

        respuesta.Mensaje = mensaje;
        respuesta.Estatus = estatus;
        return JsonConvert.SerializeObject(respuesta);
    }

    /// <summary>
    /// Marks a previo with ESTATUS 8 and records today's date and the current time as its end.
    /// ConsultarProveedor counts only ESTATUS 8 lines as already received, and the report methods
    /// below list only ESTATUS 8 folios.
    /// </summary>
    public string FinalizaRecepcion(string sFolio)
    {
        clsBaseDatos db = new clsBaseDatos();
        int estatus = 0;
        string mensaje = "";

        clsProveedores.clsRespuestaOC respuesta = new clsProveedores.clsRespuestaOC();
        try
        {
            // The date is written as yyyy-MM-dd and the time as HH:mm:ss, the same forms the
            // header insert uses.
            string Query = "UPDATE tblPrevioCompraEnc SET FEC_REC = @p0, HORA_FIN = @p1, ESTATUS = 8 WHERE FOLIO = @p2";
            if (!db.ejecuta(Query, DateTime.Now.ToString("yyyy-MM-dd"), DateTime.Now.ToString("HH:mm:ss"), sFolio))
            {
                estatus = 1;
                mensaje = db.mensaje;
            }
        }
        catch (Exception er)
        {
            estatus = 9999;
            mensaje = er.Message;
        }

        respuesta.Mensaje = mensaje;
        respuesta.Estatus = estatus;
        return JsonConvert.SerializeObject(respuesta);
    }

    /// <summary>
    /// Marks a previo with ESTATUS 2 and stamps the end date and time. None of the shown queries
    /// selects 2, so the folio leaves every list except RetencionesSinOC, which does not filter by
    /// status.
    /// </summary>
    public string CancelarRecepcion(string sFolio)
    {
        clsBaseDatos db = new clsBaseDatos();
        int estatus = 0;
        string mensaje = "";

        clsProveedores.clsRespuestaOC respuesta = new clsProveedores.clsRespuestaOC();
        try
        {
            string Query = "UPDATE tblPrevioCompraEnc SET FEC_REC = @p0, HORA_FIN = @p1, ESTATUS = 2 WHERE FOLIO = @p2";
            if (!db.ejecuta(Query, DateTime.Now.ToString("yyyy-MM-dd"), DateTime.Now.ToString("HH:mm:ss"), sFolio))
            {
                estatus = 1;
                mensaje = db.mensaje;
            }
        }
        catch (Exception er)
        {
            estatus = 9999;
            mensaje = er.Message;
        }

        respuesta.Mensaje = mensaje;
        respuesta.Estatus = estatus;
        return JsonConvert.SerializeObject(respuesta);
    }

    /// <summary>
    /// Issues the next previo folio: the code of the main branch, then "PREV", then a 10-digit
    /// counter from tblFolioGralesCom, with the counter advanced by one. Synchronized on a static
    /// method locks the type, so calls inside one process take turns. Separate processes still read
    /// and update the row independently.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    private static string GeneraFolioEnPrevioRecepcion()
    {
        string sSucursal;
        string sQuery;
        clsBaseDatos db = new clsBaseDatos();
        string Query = "SELECT COD_SUCU FROM tblSucursales WHERE ES_PRINCIPAL <> 0;";
        DataTable dtFolio = db.datatableBD(Query);
        // "---" is used as the branch prefix when no branch has ES_PRINCIPAL set.
        sSucursal = dtFolio.Rows.Count.Equals(0) ? "---" : dtFolio.Rows[0][0].ToString();

        Query = "SELECT FOL_FOL, AGOTADO, FOL_EXTRA FROM tblFolioGralesCom WHERE COD_FOL = 'PREV';";
        dtFolio = db.datatableBD(Query);
        string sTipo = "PREV";
        // The counter used is FOL_FOL while AGOTADO is "0", and FOL_EXTRA otherwise. With no PREV
        // row at all, it starts at "0000000001".
        string sFolio = dtFolio.Rows.Count.Equals(0) ? "0000000001" : dtFolio.Rows[0]["AGOTADO"].ToString().Equals("0") ? dtFolio.Rows[0]["FOL_FOL"].ToString() : dtFolio.Rows[0]["FOL_EXTRA"].ToString();
        // For example, a branch "S1" with FOL_FOL "0000000041" returns "S1PREV0000000041" and
        // stores "0000000042".
        decimal dFolio = Convert.ToDecimal(sFolio);

        if (dtFolio.Rows.Count.Equals(0))
        {
            // First use creates the PREV row, and the update below moves FOL_FOL to 2 so the next
            // call does not reuse 1.
            sQuery = "INSERT INTO tblFolioGralesCom (COD_FOL, DES_FOL, FOL_FOL, FOL_EXTRA, AGOTADO, GENERA_ARCH) VALUES ('PREV', 'PREVIO ALMACEN', '0000000001', '-000000001', 0, 0)";
            try
            {
                db.ejecuta(sQuery);
            }
            catch
            {
                // Any failure becomes a bare DataException. Callers such as AgregaArticulo report
                // it as 9999 with that exception's message.
                throw new DataException();
            }
            sQuery = "UPDATE tblFolioGralesCom SET FOL_FOL = '" + string.Format("{0:0000000000}", dFolio + 1) + "' WHERE COD_FOL = 'PREV';";
        }
        else if (dtFolio.Rows[0]["AGOTADO"].ToString().Equals("0"))
        {
            sQuery = "UPDATE tblFolioGralesCom SET FOL_FOL = '" + string.Format("{0:0000000000}", dFolio + 1) + "' WHERE COD_FOL = 'PREV';";
        }
        else
        {
            // When AGOTADO is not "0", the FOL_EXTRA counter is the one advanced. FOL_FOL is left
            // untouched.
            sQuery = "UPDATE tblFolioGralesCom SET FOL_EXTRA = '" + string.Format("{0:0000000000}", dFolio + 1) + "' WHERE COD_FOL = 'PREV';";
        }

        try
        {
            db.ejecuta(sQuery);
        }
        catch
        {
            throw new DataException();
        }
        // The returned text is the folio as read, before the increment.
        return sSucursal + sTipo + sFolio;
    }

    /// <summary>
    /// TripleDES encryption whose key and IV both come from the SHA-512 hash of clave in ASCII. The
    /// key is the first KeySize/8 hash bytes, which is 24 for the default 192-bit size, and the IV
    /// is hash bytes 1 to 8. The default mode, CBC with PKCS7 padding, applies because none is set.
    /// Any exception returns null instead of throwing.
    /// </summary>
    private static byte[] Encrypt(byte[] data, string clave)
    {
        byte[] Result;
        try
        {
            SHA512Managed hashing = new SHA512Managed();
            byte[] vi = new Byte[8];
            TripleDES rndAlg = TripleDES.Create();
            byte[] pwdBytes = hashing.ComputeHash(Encoding.ASCII.GetBytes(clave));
            hashing.Clear();
            // The loop takes its length from KeySize, so the key always fits the algorithm's
            // current key size.
            byte[] pPasswordKey = new byte[rndAlg.KeySize / 8];
            for (int Z = 0; Z < rndAlg.KeySize / 8; Z++)
                pPasswordKey[Z] = pwdBytes[Z];
            for (int x = 0; x < 8; x++)
                vi[x] = pwdBytes[x + 1];
            rndAlg.Key = pPasswordKey;
            rndAlg.IV = vi;
            MemoryStream ms = new MemoryStream();
            CryptoStream cs = new CryptoStream(ms, rndAlg.CreateEncryptor(), CryptoStreamMode.Write);
            cs.Write(data, 0, data.Length);
            // FlushFinalBlock writes the padded last block. Without it, ms.ToArray would miss the
            // tail of the ciphertext.
            cs.FlushFinalBlock();
            cs.Close();
            Result = ms.ToArray();
        }
        catch (Exception)
        {
            Result = null;
        }
        return Result;
    }

    /// <summary>
    /// The same fixed key text is used every time, so equal inputs always give equal output. Login
    /// relies on this to compare against the stored value.
    /// </summary>
    private static byte[] Encrypt(string data)
    {
        return Encrypt(Encoding.UTF8.GetBytes(data), "CLAVE_CIFRADO_PLACEHOLDER");
    }

    /// <summary>
    /// Returns Encrypt(str) as Base64. If Encrypt returned null, Convert.ToBase64String throws
    /// ArgumentNullException.
    /// </summary>
    private string Base64Encode(string str)
    {
        return Convert.ToBase64String(Encrypt(str));
    }

    /// <summary>
    /// Creates a previo header with ESTATUS 7, then one line per article on the order, unless any
    /// previo already exists for the same order, supplier and warehouse, in which case it returns
    /// true without doing anything. Unlike the other creators, it writes dates as yyyyMMdd and
    /// times as HHmmss. An unknown user throws at the name lookup.
    /// </summary>
    public bool GenerarPrevioDeRecepcion(string sOC, string sProv, string sAlm, string sUsr, string deviceID)
    {
        clsBaseDatos db = new clsBaseDatos();
        string FOLIO;
        // Any existing previo counts, whatever its status, so a cancelled one also blocks creating
        // a new one.
        if (!GenerarPrevioDeRecepcion_ObtieneFolio(sOC, sProv, sAlm).Equals(string.Empty))
        {
            return true;
        }
        string Query;

        FOLIO = GeneraFolioEnPrevioRecepcion();
        Query = "SELECT NOM_USU FROM tblUsuarios WHERE COD_USU =@p0;";
        DataTable drUsuario = db.datatableBD(Query, sUsr);
        string sNomUsr = drUsuario.Rows[0][0].ToString();
        // The stored user name is cut to at most 10 characters. For example, a 14-character name
        // keeps its first 10.
        int iLenNomUsr = sNomUsr.Length > 10 ? 10 : sNomUsr.Length;

        //Salvar en enc
        Query = "INSERT INTO tblPrevioCompraEnc (FOLIO, REF_OC, ID_HH, COD_PROV, COD_ALM, FEC_PREV, FEC_REC, HORA_INI, HORA_FIN, ESTATUS, USU_HH, COD_USU, USU_FIN) VALUES (@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,7,@p9,'','');";
        // The header insert's return value is not checked, and the line inserts below still run.
        db.ejecuta(Query, FOLIO, sOC, deviceID, sProv, sAlm, DateTime.Now.ToString("yyyyMMdd"), DateTime.Now.ToString("yyyyMMdd"), DateTime.Now.ToString("HHmmss"), DateTime.Now.ToString("HHmmss"), sNomUsr.Substring(0, iLenNomUsr));
        drUsuario.Clear();

        //Obtener Articulos que tengan una sola unidad de medida en tblOComRen
        Query = "SELECT COD1_ART FROM tblOComRen WHERE FOL_OCOM = @p0 GROUP BY COD1_ART HAVING COUNT(DISTINCT COD_UND) = 1";
        // This handles articles ordered in a single unit.
        DataTable dtArticulos = db.datatableBD(Query, sOC);
        foreach (DataRow dr in dtArticulos.Rows)
        {
            // Joining only with the base-unit row multiplies each line by 1, so CAN_ART is the
            // order total in the order's own unit. For example, lines of 5 and 3 boxes give 8
            // boxes. COD_UNDART is set to the base unit.
            Query = "SELECT tblOComRen.COD1_ART, tblUndCosPreArt.COD_UND AS COD_UNDART, tblOComRen.COD_UND, SUM(tblOComRen.CAN_ART * tblUndCosPreArt.EQV_UND) AS CAN_ART, tblOComRen.COS_COM, tblOComRen.COD_UND AS UND_PREV, 0 AS CANT_PREV, tblOComRen.COS_COM AS COSTO_PREV FROM tblOComRen JOIN tblUndCosPreArt ON tblOComRen.COD1_ART = tblUndCosPreArt.COD1_ART WHERE FOL_OCOM = @p0 AND tblOComRen.COD1_ART = @p1 AND tblUndCosPreArt.EQV_UND = 1 GROUP BY tblOComRen.COD1_ART;";
            DataTable drSD = db.datatableBD(Query, sOC, dr["COD1_ART"]);
            // The values are placed directly into the statement text. Numbers appear as their
            // default text and codes appear between single quotes.
            Query = "INSERT INTO tblPrevioCompraRen (FOLIO, COD1_ART, COD_UNDART, UND_OC, CANT_OC, COSTO_OC, UND_PREV, CANT_PREV, COSTO_PREV) VALUES ('"
                + FOLIO + "','"
                + drSD.Rows[0]["COD1_ART"].ToString() + "','"
                + drSD.Rows[0]["COD_UNDART"].ToString() + "','"
                + drSD.Rows[0]["COD_UND"].ToString() + "',"
                + drSD.Rows[0]["CAN_ART"].ToString() + ","
                + drSD.Rows[0]["COS_COM"].ToString() + ",'"
                + drSD.Rows[0]["UND_PREV"].ToString() + "',"
                + drSD.Rows[0]["CANT_PREV"].ToString() + ","
                + drSD.Rows[0]["COSTO_PREV"].ToString() + ");";
            try
            {
                db.ejecuta(Query);
            }
            catch
            {
                // A failed line returns false, while the header and any earlier lines stay in the
                // database.
                return false;
            }
        }
        //Obtener Articulos que tengan diferentes unidades de medida
        Query = "SELECT COD1_ART FROM tblOComRen WHERE FOL_OCOM = @p0 GROUP BY COD1_ART HAVING COUNT(DISTINCT COD_UND) > 1";
        // This handles articles ordered in more than one unit. The query below converts every line
        // to base units.
        dtArticulos = db.datatableBD(Query, sOC);
        foreach (DataRow dr in dtArticulos.Rows)
        {
            // Joining on both article and unit multiplies each line by its own equivalence. For
            // example, 2 boxes (EQV 12) plus 5 pieces give 29. UND_OC and UND_PREV are both the
            // base unit, and both costs are 0.
            Query = "SELECT tblOComRen.COD1_ART, tblUndCosPreArt.COD_UND AS COD_UNDART, tblUndCosPreArt.COD_UND AS COD_UND, SUM(tblOComRen.CAN_ART * tblUndCosPreArt.EQV_UND) AS CAN_ART, 0 AS COS_COM, tblUndCosPreArt.COD_UND AS UND_PREV, 0 AS CANT_PREV, 0 AS COSTO_PREV FROM tblOComRen JOIN tblUndCosPreArt ON tblOComRen.COD1_ART = tblUndCosPreArt.COD1_ART AND tblOComRen.COD_UND = tblUndCosPreArt.COD_UND WHERE tblOComRen.FOL_OCOM = @p0 AND tblUndCosPreArt.COD1_ART = @p1GROUP BY tblOComRen.COD1_ART;";
            DataTable drSD = db.datatableBD(Query, sOC, dr["COD1_ART"]);
            Query = "INSERT INTO tblPrevioCompraRen (FOLIO, COD1_ART, COD_UNDART, UND_OC, CANT_OC, COSTO_OC, UND_PREV, CANT_PREV, COSTO_PREV) VALUES ('"
                + FOLIO + "','"
                + drSD.Rows[0]["COD1_ART"].ToString() + "','"
                + drSD.Rows[0]["COD_UNDART"].ToString() + "','"
                + drSD.Rows[0]["COD_UND"].ToString() + "',"
                + drSD.Rows[0]["CAN_ART"].ToString() + ","
                + drSD.Rows[0]["COS_COM"].ToString() + ",'"
                + drSD.Rows[0]["UND_PREV"].ToString() + "',"
                + drSD.Rows[0]["CANT_PREV"].ToString() + ","
                + drSD.Rows[0]["COSTO_PREV"].ToString() + ");";
            try
            {
                db.ejecuta(Query);
            }
            catch
            {
                return false;
            }
        }
        // true means every line insert returned without an exception.
        return true;
    }

    /// <summary>
    /// Returns the folio of the first previo found for the order, supplier and warehouse, whatever
    /// its status. It returns an empty string when there is none.
    /// </summary>
    private string GenerarPrevioDeRecepcion_ObtieneFolio(string sOC, string sProv, string sAlm)
    {
        clsBaseDatos db = new clsBaseDatos();
        string Query = "SELECT FOLIO FROM tblPrevioCompraEnc WHERE REF_OC = @p0 AND COD_PROV = @p1 AND COD_ALM = @p2;";
        DataTable dtFolio = db.datatableBD(Query, sOC, sProv, sAlm);
        if (!dtFolio.Rows.Count.Equals(0))
        {
            return dtFolio.Rows[0][0].ToString();
        }
        return string.Empty;
    }
    
    /// <summary>
    /// Inserts only a previo header with ESTATUS 7 under a folio supplied by the caller. No lines
    /// are added. It returns false only when the insert throws.
    /// </summary>
    private bool GenerarPrevioDeComplemento(string sFolio, string sRefOC, string sProv, string sAlm, string sUsr, string deviceID)
    {
        clsBaseDatos db = new clsBaseDatos();

        string Query = "SELECT NOM_USU FROM tblUsuarios WHERE COD_USU = @p0;";
        DataTable drUsuario = db.datatableBD(Query, sUsr);
        // An unknown user is recorded as "DEPURADO" instead of throwing, and the name is then cut
        // to 10 characters.
        string sNomUsr = drUsuario.Rows.Count > 0 ? drUsuario.Rows[0][0].ToString() : "DEPURADO"; 
        int iLenNomUsr = sNomUsr.Length > 10 ? 10 : sNomUsr.Length;

        //Salvar en enc
        Query = "INSERT INTO tblPrevioCompraEnc (FOLIO, REF_OC, ID_HH, COD_PROV, COD_ALM, FEC_PREV, FEC_REC, HORA_INI, HORA_FIN, ESTATUS, USU_HH, COD_USU, USU_FIN) VALUES (@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,7,@p9,'','');";        
        try
        {
            db.ejecuta(Query, sFolio, sRefOC, deviceID, sProv, sAlm, DateTime.Now.ToString("yyyyMMdd"), DateTime.Now.ToString("yyyyMMdd"), DateTime.Now.ToString("HHmmss"), DateTime.Now.ToString("HHmmss"), sNomUsr.Substring(0, iLenNomUsr));
        }
        catch
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Lists every unit defined for an article, with its equivalence and description. The inner
    /// join leaves out units that have no description in tblCatUnidades. Errors here use estatus 1
    /// rather than 9999.
    /// </summary>
    public string ListaUnidadesArt(string articulo)
    {
        string respuesta = "";
        string mensaje = "";
        int estatus = 0;
        clsBaseDatos db = new clsBaseDatos();
        DataTable dt = new DataTable();
        try
        {
            dt = db.datatableBD("SELECT a.COD_UND, a.EQV_UND, b.DES_UND FROM tblUndCosPreArt  as a INNER JOIN tblCatUnidades as b ON a.COD_UND = b.COD_UND WHERE a.COD1_ART = @p0; ", articulo);
        }
        catch (Exception er)
        {
            estatus = 1;
            mensaje = er.Message;
        }
        finally
        {
            // dt starts empty, so after an error the response carries an empty list with the error
            // message.
            List<clsClases.clsUnidades> Unidades = new List<clsClases.clsUnidades>();
            foreach (DataRow dr in dt.Rows)
            {
                Unidades.Add(item: new clsClases.clsUnidades
                {
                    cod_und = dr["COD_UND"].ToString(),
                    desc = dr["DES_UND"].ToString(),
                    equivalencia = dr["EQV_UND"].ToString()
                });
            }

            clsClases.clsListaUnidades respo = new clsClases.clsListaUnidades();
            respo.Estatus = estatus;
            respo.Mensaje = mensaje;
            respo.Lista = Unidades;
            respuesta = JsonConvert.SerializeObject(respo);
        }
        return respuesta;
    }

    /// <summary>
    /// Resolves the scanned code to an article. It tries a barcode in tblUndCosPreArt first, which
    /// also fixes the unit, then an article code, then an extra code in tblCodArticuloExtra.
    /// Outside the barcode path the unit is the base unit. The article is returned only when
    /// exactly one stock row exists for it in the requested warehouse.
    /// </summary>
    public string ConsultaArticulo(string cod_art, string almacen)
    {
        clsBaseDatos db = new clsBaseDatos();
        string respuesta = "";
        string cod_art1 = cod_art;
        string cod_und = "";
        string mesg = "";
        int estatus = 0;
        DataTable dt = new DataTable();
        DataTable d = new DataTable();
        try
        {
            // A barcode match uses its first row for both the article and the unit.
            d = db.datatableBD("SELECT * FROM tblUndCosPreArt WHERE COD_BARRAS = @p0", cod_art);
            if (d.Rows.Count > 0)
            {
                cod_art1 = d.Rows[0]["COD1_ART"].ToString();
                cod_und = d.Rows[0]["COD_UND"].ToString();
                dt = db.datatableBD("SELECT * FROM tblCatArticulos WHERE COD1_ART = @p0", cod_art1);
            }
            else
            {
                dt = db.datatableBD("SELECT * FROM tblCatArticulos WHERE COD1_ART = @p0", cod_art);
                if (dt.Rows.Count == 0)
                {
                    // An empty result means no extra code matched, and dt stays empty.
                    cod_art1 = db.stringValor("SELECT COD_ART FROM tblCodArticuloExtra WHERe CODART_EXTRA = @p0;", cod_art);
                    if (cod_art1.Length > 0)
                    {
                        dt = db.datatableBD("SELECT * FROM tblCatArticulos WHERE COD1_ART = @p0", cod_art1);
                    }
                }

                if (dt.Rows.Count > 0)
                {
                    cod_und = db.stringValor("SELECT COD_UND FROM tblUndCosPreArt WHERE COD1_ART = @p0 AND EQV_UND = 1;", dt.Rows[0]["COD1_ART"].ToString());
                }
            }
        }
        catch (Exception)
        {
            estatus = 1;
            mesg = "No se pudo obtener la información.";
        }
        finally
        {
            clsClases.clsArticulo respuesta1 = new clsClases.clsArticulo();
            respuesta1.Estatus = estatus;
            respuesta1.Mensaje = mesg;
            clsClases.clsArt art = new clsClases.clsArt();
            if (dt.Rows.Count > 0)
            {
                // COUNT comes back as text. Only "1" is accepted, so zero or several rows for the
                // warehouse both give estatus 2.
                var cnt = db.stringValor("SELECT Count(COD1_ART) FROM tblexiporalmacen WHERE COD1_ART=@p0 AND COD_ALM=@p1;", dt.Rows[0]["COD1_ART"].ToString(), almacen);
                if (cnt == "1")
                {
                    art.COD1_ART = dt.Rows[0]["COD1_ART"].ToString();
                    art.DES1_ART = dt.Rows[0]["DES1_ART"].ToString();
                    clsClases.clsUnidades unidad = new clsClases.clsUnidades();
                    // equivalencia is always "1", including when the unit came from a barcode row
                    // whose unit may have another equivalence.
                    unidad.equivalencia = "1";
                    unidad.cod_und = cod_und;
                    unidad.desc = db.stringValor("SELECT DES_UND FROM tblCatUnidades WHERE COD_UND = @p0;", cod_und);
                    art.UNIDAD = unidad;
                }
                else
                {
                    respuesta1.Estatus = 2;
                    respuesta1.Mensaje = "Artículo no encontrado para el almacen " + almacen + ".";
                }
            }
            else
            {
                respuesta1.Estatus = 2;
                respuesta1.Mensaje = "Artículo no encontrado.";
            }
            // When the article is not returned, Articulo is an empty clsArt, not null.
            respuesta1.Articulo = art;
            respuesta = JsonConvert.SerializeObject(respuesta1);
        }
        return respuesta;
    }

    /// <summary>
    /// Returns the warehouses with AP_ALM = 0, building the JSON text by hand.
    /// </summary>
    public string ListaAlmacenes()
    {
        clsBaseDatos db = new clsBaseDatos();
        string respuesta = "";
        DataTable dt = new DataTable();
        DataTable dt1 = new DataTable();
        try
        {
            dt = db.datatableBD("SELECT COD_ALM, DES_ALM FROM tblcatalmacenes WHERE AP_ALM = 0;");
            string aux = string.Empty;

            foreach (DataRow dr in dt.Rows)
            {
                // Each warehouse becomes one JSON object written with single quotes. The trailing
                // comma is removed below.
                aux += "{'Id':'" + dr["COD_ALM"].ToString() + "','Descripcion':'" + dr["DES_ALM"].ToString() + "'},";
            }
            if (aux.Length > 0)
            {
                aux = aux.Substring(0, aux.Length - 1);
            }
            // Every single quote becomes a double quote, including any inside DES_ALM. For
            // example, {'Id':'A1'} becomes {"Id":"A1"}. With no warehouses the array is empty.
            respuesta = ("{'Estatus':0,'Mensaje':'','Almacenes':[" + aux + "]}").Replace("'", "\"");
        }
        catch (Exception er)
        {
            // Errors use the shared clsRespuesta shape with 9999, which has no Almacenes field.
            respuesta = JsonConvert.SerializeObject(new clsClases.clsRespuesta { Estatus = 9999, Mensaje = er.Message });
        }
        return respuesta;
    }

    /// <summary>
    /// Checks, in order, the activation serial, then that the user exists, then ESTATUS, the
    /// password and warehouse permission. The serial must come back from ValidaStsSerial with
    /// Estatus 0. ESTATUS 9 is refused as inactive. The password must match PASS1_USU after
    /// Base64Encode. Users with TIP_USU other than 0 also need the 'mnuAlmES' menu option. Codes: 1
    /// unknown user, 2 wrong password, 3 inactive or no access, 9999 exception, or the serial
    /// check's own code.
    /// </summary>
    public string Login(string usuario, string password, string serialActivacion)
    {
        clsBaseDatos db = new clsBaseDatos();
        string respuesta = "";
        string password2 = "";
        string mensaje = "";
        bool acceso = false;
        int estatus = 0;
        DataTable dt = new DataTable();
        string Query = "SELECT * FROM tblusuarios WHERE COD_USU =@p0";
        try
        {
            //Validación del serial de activación
            string valida = ValidaStsSerial(serialActivacion);
            // A failed serial check skips the user lookup entirely and passes on its code and
            // message.
            clsClases.clsRespuesta vali = JsonConvert.DeserializeObject<clsClases.clsRespuesta>(valida);
            if (vali.Estatus == 0)
            {
                dt = db.datatableBD(Query, usuario);
                if (dt.Rows.Count == 0)
                {
                    estatus = 1;
                    mensaje = "El usuario no existe.";
                    acceso = false;
                }
                else if (Convert.ToInt32(dt.Rows[0]["ESTATUS"].ToString()) != 9)
                {
                    // The password is never compared in plain text. Its encrypted Base64 form is
                    // compared with the stored text.
                    password2 = Base64Encode(password);
                    if (dt.Rows[0]["PASS1_USU"].ToString() != password2)
                    {
                        estatus = 2;
                        mensaje = "Contraseña incorrecta.";
                        acceso = false;
                    }
                    else if (Convert.ToInt32(dt.Rows[0]["TIP_USU"].ToString()) != 0)
                    {
                        Query = " SELECT COUNT(*) FROM tblmenusPV WHERE COD_USUARIO = @p0 AND NOMBRE_OPCION='mnuAlmES'";
                        string count = db.stringValor(Query, usuario);
                        // A count of any non-zero value grants access. Empty text is refused.
                        if (count.Length > 0 && count != "0")
                        {
                            estatus = 0;
                            mensaje = "";
                            acceso = true;
                        }
                        else
                        {
                            estatus = 3;
                            mensaje = "El usuario no tiene acceso a almacenes.";
                            acceso = false;
                        }
                    }
                    else
                    {
                        // TIP_USU 0 gets access without the menu check.
                        estatus = 0;
                        mensaje = "";
                        acceso = true;
                    }
                }
                else
                {
                    estatus = 3;
                    mensaje = "El usuario no está activo.";
                    acceso = false;
                }
            }
            else
            {
                acceso = false;
                estatus = vali.Estatus;
                mensaje = vali.Mensaje;
            }
        }
        catch (Exception er)
        {
            acceso = false;
            estatus = 9999;
            mensaje = er.Message;
        }
        finally
        {
            clsClases.clsVerificausaurio respuestaUsr = new clsClases.clsVerificausaurio();
            respuestaUsr.Estatus = estatus;
            respuestaUsr.Mensaje = mensaje;
            // Profile data is read only when access was granted, so dt is known to have a row at
            // this point.
            if (acceso)
            {
                clsClases.clsDatosUsuarios user = new clsClases.clsDatosUsuarios();
                clsClases.clsTipoUsuarios tipo = new clsClases.clsTipoUsuarios();
                user.Nombre = dt.Rows[0]["NOM_USU"].ToString();
                tipo.Descripcion = db.stringValor("SELECT DES_PERFIL FROM tblPerfiles WHERE COD_PERFIL = @p0;", dt.Rows[0]["TIP_USU"].ToString());
                tipo.Id = dt.Rows[0]["TIP_USU"].ToString();
                user.Tipo = tipo;
                // Any text other than "0" grants the permission, including empty text when the
                // profile has no tblPerfilPermisos row.
                user.AutorizarCompa = db.stringValor("SELECT CP_AUTCOMPLEMENTO  FROM tblPerfilPermisos  WHERE COD_PERFIL = @p0;", dt.Rows[0]["TIP_USU"].ToString()) == "0" ? false : true;
                user.AutorizarCancelacion = db.stringValor("SELECT CP_AUTORIZARCANC  FROM tblPerfilPermisos  WHERE COD_PERFIL = @p0;", dt.Rows[0]["TIP_USU"].ToString()) == "0" ? false : true;
                respuestaUsr.Usuario = user;
            }
            respuesta = JsonConvert.SerializeObject(respuestaUsr);
        }
        return respuesta;
    }

    #region Consultas Recepciones de OC

    /// <summary>
    /// Lists the distinct order references of previos with ESTATUS 8 for a supplier. A row matches
    /// when either the receipt date or the previo date equals dateFilter, so the filter must use
    /// the stored text form. Codes: 2 no rows, 1 exception.
    /// </summary>
    public string ConsultasRecepciones_OCRecibidas(string sProv, string dateFilter)
    {
        clsBaseDatos db = new clsBaseDatos();
        clsClases.clsListaOCRecibidas respuesta = new clsClases.clsListaOCRecibidas();
        List<clsClases.ListaOCRecibidas> listado = new List<clsClases.ListaOCRecibidas>();
 
        string sQuery = "";
        string sMensaje = "";
        int iError = 0;

        // The same filter value is bound twice, as @p0 and @p1. Previos without an order can
        // contribute an empty REF_OC.
        sQuery = "SELECT DISTINCT REF_OC FROM tblPrevioCompraEnc WHERE  ESTATUS = 8 AND  (FEC_REC = @p0 OR FEC_PREV = @p1) AND COD_PROV = @p2;";
        
        try
        {
            DataTable drResultados = db.datatableBD(sQuery, dateFilter, dateFilter, sProv);
            if (drResultados.Rows.Count > 0)
            {
                foreach(DataRow dr in drResultados.Rows)
                    {
                    listado.Add(item: new clsClases.ListaOCRecibidas
                    {
                        REF_OC = dr["REF_OC"].ToString()
                    });
                }
            }
            else
            {
                sMensaje = "No se encontraron resultados.";
                iError = 2;
            }
        }
        catch(Exception er)
        {
            sMensaje = "Error: " + er.Message;
            iError = 1;
        }

        respuesta.Mensaje = sMensaje;
        respuesta.Estatus = iError;
        respuesta.Lista = listado;
        return JsonConvert.SerializeObject(respuesta);
    }

    /// <summary>
    /// Lists the ESTATUS 8 previos for one order, or for the supplier when sFolioOC is empty. In
    /// both cases the date must match the receipt or previo date. A null sFolioOC throws before the
    /// try and is not caught.
    /// </summary>
    public string ConsultasRecepciones_Recepciones(string sFolioOC, string sProv, string dateFilter)
    {
        clsBaseDatos db = new clsBaseDatos();
        clsClases.clsListaRecepciones respuesta = new clsClases.clsListaRecepciones();
        List<clsClases.ListaRecepciones> listado = new List<clsClases.ListaRecepciones>();

        string sQuery = "";
        string sMensaje = "";
        int iError = 0;

        // Each SQL text uses only one of @p0 and @p1 plus @p2, while all three values are always
        // passed in the same positions.
        if (sFolioOC.Length > 0)
        { 
            sQuery = "SELECT ID_HH, FOLIO, HORA_FIN, COD_ALM, ESTATUS AS TIPO FROM tblPrevioCompraEnc WHERE ESTATUS = 8 AND REF_OC = @p0 AND (FEC_REC = @p2 OR FEC_PREV = @p2);";
        }
        else
        {
            sQuery = "SELECT ID_HH, FOLIO, HORA_FIN, COD_ALM, ESTATUS AS TIPO FROM tblPrevioCompraEnc WHERE ESTATUS = 8 AND COD_PROV = @p1 AND (FEC_REC = @p2 OR FEC_PREV = @p2);";
        }

        try
        {
            // TIPO is the ESTATUS column, so under this filter it is always 8.
            DataTable drResultados = db.datatableBD(sQuery, sFolioOC, sProv, dateFilter);

            if (drResultados.Rows.Count > 0)
            {
                foreach (DataRow dr in drResultados.Rows)
                {
                    listado.Add(item: new clsClases.ListaRecepciones
                    {
                        ID_HH = dr["ID_HH"].ToString(),
                        FOLIO = dr["FOLIO"].ToString(),
                        HORA_FIN = dr["HORA_FIN"].ToString(),
                        COD_ALM = dr["COD_ALM"].ToString(),
                        TIPO = dr["TIPO"].ToString()
                    });
                }
            }
            else
            {
                sMensaje = "No se encontraron resultados.";
                iError = 2;
            }
        }
        catch (Exception er)
        {
            sMensaje = "Error: " + er.Message;
            iError = 1;
        }

        respuesta.Mensaje = sMensaje;
        respuesta.Estatus = iError;
        respuesta.Lista = listado;
        return JsonConvert.SerializeObject(respuesta);
    }

    /// <summary>
    /// Lists the lines of one folio with their counted unit and quantity, formatted with three
    /// decimals. The inner join drops lines whose article is not in the catalog.
    /// </summary>
    public string ConsultasRecepciones_Articulos(string sFolio)
    {
        clsBaseDatos db = new clsBaseDatos();
        clsClases.clsListaRecepcionesArt respuesta = new clsClases.clsListaRecepcionesArt();
        List<clsClases.ListaRecepcionesArt> listado = new List<clsClases.ListaRecepcionesArt>();

        string sQuery = "";
        string sMensaje = "";
        int iError = 0;


        sQuery = "SELECT tblPrevioCompraRen.COD1_ART, tblCatArticulos.DES1_ART, tblPrevioCompraRen.UND_PREV, tblPrevioCompraRen.CANT_PREV FROM tblPrevioCompraRen INNER JOIN tblCatArticulos ON tblPrevioCompraRen.COD1_ART = tblCatArticulos.COD1_ART WHERE tblPrevioCompraRen.FOLIO = @p0;";
       
        try
        {
            DataTable drResultados = db.datatableBD(sQuery, sFolio);

            if (drResultados.Rows.Count > 0)
            {
                foreach (DataRow dr in drResultados.Rows)
                {
                    listado.Add(item: new clsClases.ListaRecepcionesArt
                    {
                        COD1_ART = dr["COD1_ART"].ToString(),
                        DES1_ART = dr["DES1_ART"].ToString(),
                        UND_PREV = dr["UND_PREV"].ToString(),
                        CANT_PREV = Convert.ToDecimal(dr["CANT_PREV"].ToString()).ToString("N3")
                    });
                }
            }
            else
            {
                sMensaje = "No se encontraron resultados.";
                iError = 2;
            }
        }
        catch (Exception er)
        {
            sMensaje = "Error: " + er.Message;
            iError = 1;
        }

        respuesta.Mensaje = sMensaje;
        respuesta.Estatus = iError;
        respuesta.Lista = listado;
        return JsonConvert.SerializeObject(respuesta);
    }
    #endregion Consultas Recepciones

    #region Consultas Diferencias
    public string ConsultasDiferencias_Folios(string sProv, string dateFilter)
    {
        clsBaseDatos db = new clsBaseDatos();
        clsClases.clsListaFolio respuesta = new clsClases.clsListaFolio();
        List<clsClases.ListaFolio> listado = new List<clsClases.ListaFolio>();

        string sQuery = "";
        string sMensaje = "";
        int iError = 0;

        sQuery = "SELECT FOLIO FROM tblPrevioCompraEnc WHERE ESTATUS = 8 AND  (FEC_REC = @p0 OR FEC_PREV = @p1) AND COD_PROV = @p2;";
        try
        {
            DataTable drResultados = db.datatableBD(sQuery, dateFilter, dateFilter, sProv);

            if (drResultados.Rows.Count > 0)
            {
                foreach (DataRow dr in drResultados.Rows)
                {
                    listado.Add(item: new clsClases.ListaFolio
                    {
                        FOLIO = dr["FOLIO"].ToString()
                    });
                }
            }
            else
            {
                sMensaje = "No se encontraron resultados.";
                iError = 2;
            }
        }
        catch (Exception er)
        {
            sMensaje = "Error: " + er.Message;
            iError = 1;
        }

        respuesta.Mensaje = sMensaje;
        respuesta.Estatus = iError;
        respuesta.Lista = listado;
        return JsonConvert.SerializeObject(respuesta);
    }

    /// <summary>
    /// Compares the counted quantity with the ordered quantity for each line of a folio. When the
    /// folio has order units, the count is divided by the order unit's equivalence. Otherwise it is
    /// divided by the counted unit's equivalence. CANT_DIFF is that figure minus CANT_OC.
    /// </summary>
    public string ConsultasDiferencias_Articulos(string sFolio)
    {
        clsBaseDatos db = new clsBaseDatos();
        DataTable drUndOC;
        clsClases.clsListaDiferenciasArticulos respuesta = new clsClases.clsListaDiferenciasArticulos();
        List<clsClases.ListaDiferenciasArticulos> listado = new List<clsClases.ListaDiferenciasArticulos>();

        string sQuery = "";
        string sMensaje = "";
        int iError = 0;

        try
        {
            //Consultar si tiene unidades de medida de orden de compra. U obtener como unidad de OC la del previo.
            sQuery = "SELECT DISTINCT UND_OC FROM tblPrevioCompraRen WHERE FOLIO = @p0;";
            drUndOC = db.datatableBD(sQuery, sFolio);
            
            // For a folio with no lines, Rows[0] throws, and the caller gets estatus 1. More than
            // one distinct UND_OC, or a single non-empty one, selects the order-unit query.
            if (drUndOC.Rows.Count > 1 || !(drUndOC.Rows[0]["UND_OC"].ToString().Equals(string.Empty)))
            {
                // For example, CANT_PREV 30 with UND_OC a box of EQV 12 gives 2.5. With CANT_OC 2,
                // CANT_DIFF is 0.5. The join on UND_OC leaves out lines whose UND_OC is blank.
                sQuery = "SELECT tblPrevioCompraRen.COD1_ART, tblCatArticulos.DES1_ART, tblPrevioCompraRen.UND_OC, tblPrevioCompraRen.CANT_OC, tblPrevioCompraRen.CANT_PREV / tblUndCosPreArt.EQV_UND AS CANT_PREV, tblPrevioCompraRen.CANT_PREV / tblUndCosPreArt.EQV_UND - tblPrevioCompraRen.CANT_OC AS CANT_DIFF FROM (tblPrevioCompraRen INNER JOIN tblCatArticulos ON tblPrevioCompraRen.COD1_ART = tblCatArticulos.COD1_ART) INNER JOIN tblUndCosPreArt ON tblPrevioCompraRen.COD1_ART = tblUndCosPreArt.COD1_ART AND tblPrevioCompraRen.UND_OC = tblUndCosPreArt.COD_UND WHERE tblPrevioCompraRen.FOLIO = @p0;";
            }
            else
            {
                // With no order units, the counted unit's own equivalence is used and is reported
                // in the UND_OC column.
                sQuery = "SELECT tblPrevioCompraRen.COD1_ART, tblCatArticulos.DES1_ART, tblPrevioCompraRen.UND_PREV AS UND_OC, tblPrevioCompraRen.CANT_OC, tblPrevioCompraRen.CANT_PREV / tblUndCosPreArt.EQV_UND AS CANT_PREV, tblPrevioCompraRen.CANT_PREV / tblUndCosPreArt.EQV_UND - tblPrevioCompraRen.CANT_OC AS CANT_DIFF FROM (tblPrevioCompraRen INNER JOIN tblCatArticulos ON tblPrevioCompraRen.COD1_ART = tblCatArticulos.COD1_ART) INNER JOIN tblUndCosPreArt ON tblPrevioCompraRen.COD1_ART = tblUndCosPreArt.COD1_ART AND tblPrevioCompraRen.UND_PREV = tblUndCosPreArt.COD_UND WHERE tblPrevioCompraRen.FOLIO = @p0;";
            }
            
            DataTable drResultados = db.datatableBD(sQuery, sFolio);

            if (drResultados.Rows.Count > 0)
            {
                foreach (DataRow dr in drResultados.Rows)
                {
                    listado.Add(item: new clsClases.ListaDiferenciasArticulos
                    {
                        COD1_ART = dr["COD1_ART"].ToString(),
                        DES1_ART = dr["DES1_ART"].ToString(),
                        UND_OC = dr["UND_OC"].ToString(),
                        CANT_OC = Convert.ToDecimal(dr["CANT_OC"].ToString()).ToString("N3"),
                        CANT_PREV = Convert.ToDecimal(dr["CANT_PREV"].ToString()).ToString("N3"),
                        CANT_DIFF = Convert.ToDecimal(dr["CANT_DIFF"].ToString()).ToString("N3")
                    });
                }
            }
            else
            {
                sMensaje = "No se encontraron resultados.";
                iError = 2;
            }
        }
        catch (Exception er)
        {
            sMensaje = "Error: " + er.Message;
            iError = 1;
        }

        respuesta.Mensaje = sMensaje;
        respuesta.Estatus = iError;
        respuesta.Lista = listado;
        return JsonConvert.SerializeObject(respuesta);
    }
    #endregion Consultas Diferencias

    #region Consultas Backorder
    /// <summary>
    /// Lists the supplier's orders in COD_ESTATUS = 4, the same state ConsultarProveedor reads
    /// backorders from.
    /// </summary>
    public string ConsultasBackorder_OCPorRecibir(string sProv)
    {
        clsBaseDatos db = new clsBaseDatos();
        clsClases.clsListaBackorderOCPorRecibir respuesta = new clsClases.clsListaBackorderOCPorRecibir();
        List<clsClases.ListaBackorderOCPorRecibir> listado = new List<clsClases.ListaBackorderOCPorRecibir>();

        string sQuery = "";
        string sMensaje = "";
        int iError = 0;
        sQuery = "SELECT FOL_OCOM FROM tblOComEnc WHERE COD_ESTATUS = 4 AND COD_PROV = @p0;";
        try
        {
            DataTable drResultados = db.datatableBD(sQuery, sProv);

            if (drResultados.Rows.Count > 0)
            {
                foreach (DataRow dr in drResultados.Rows)
                {
                    listado.Add(item: new clsClases.ListaBackorderOCPorRecibir
                    {
                        FOL_OCOM = dr["FOL_OCOM"].ToString()
                    });
                }
            }
            else
            {
                sMensaje = "No se encontraron resultados.";
                iError = 2;
            }
        }
        catch (Exception er)
        {
            sMensaje = "Error: " + er.Message;
            iError = 1;
        }

        respuesta.Mensaje = sMensaje;
        respuesta.Estatus = iError;
        respuesta.Lista = listado;
        return JsonConvert.SerializeObject(respuesta);
    }

    /// <summary>
    /// Takes a JSON list of order folios. It sums BACKORDER for each article and unit across those
    /// orders, then subtracts every ESTATUS 8 previo line that reached them, converting between
    /// units. Each article carries its remaining backorder and the receipts it was reduced by.
    /// </summary>
    public string ConsultasBackorder_Articulos(string sListaDeFolios)
    {
        clsBaseDatos db = new clsBaseDatos();
        decimal valorBackorder = 0;
        List<clsClases.ListaBackorderOCPorRecibir> lstBack;
        clsClases.clsListaBackorderArticulos respuesta = new clsClases.clsListaBackorderArticulos();
        List<clsClases.ListaBackorderArticulos> listado = new List<clsClases.ListaBackorderArticulos>();

        string sQuery = "";
        string sMensaje = "";
        int iError = 0;
        string sCadenaFolios = "";
        
        try
        {
            lstBack = JsonConvert.DeserializeObject<List<clsClases.ListaBackorderOCPorRecibir>>(sListaDeFolios);
            List<object> folios = new List<object>();
            foreach (clsClases.ListaBackorderOCPorRecibir fol in lstBack)
            {
                // Builds one placeholder per folio, such as "@p0, @p1, @p2", with the values
                // collected in the same order. For example, three folios give "@p0, @p1, @p2, "
                // before the trim.
                sCadenaFolios += "@p" + folios.Count + ", ";
                folios.Add(fol.FOL_OCOM);
            }
            // An empty list leaves the string empty, so Substring throws and the result is estatus
            // 1.
            sCadenaFolios = sCadenaFolios.Substring(0, sCadenaFolios.Length -2);

            sQuery = "SELECT tblOComRen.COD1_ART, DES1_ART, COD_UND, SUM(BACKORDER) FROM tblOComRen INNER JOIN tblCatArticulos ON tblOComRen.COD1_ART = tblCatArticulos.COD1_ART WHERE FOL_OCOM IN ("+ sCadenaFolios + ") AND BACKORDER > 0 GROUP BY tblOComRen.COD1_ART, DES1_ART, COD_UND;";

            DataTable drResultados = db.datatableBD(sQuery, folios.ToArray());
            if (drResultados.Rows.Count > 0)
            {
                //por cada articulo obtener la lista de previos y sumar, extraer y restar a backorder
                foreach (DataRow drReg in drResultados.Rows)
                {
                    // Column 3 is the unnamed SUM(BACKORDER), read by position.
                    valorBackorder = Convert.ToDecimal(drReg[3].ToString());
                    // Previos are linked through the order's FOL_GRL rather than FOL_OCOM. The
                    // folio placeholders are reused, and the article code is written into the
                    // text.
                    sQuery = "SELECT c.FOLIO, c.CANT_PREV, b.FEC_PREV, b.COD_ALM, c.UND_PREV FROM tblOCOMEnc as a INNER JOIN tblPrevioCompraEnc as b ON a.FOL_GRL = b.REF_OC INNER JOIN tblPrevioCompraRen as c ON b.FOLIO = c.FOLIO WHERE b.ESTATUS IN (8) AND a.FOL_OCOM IN (" + sCadenaFolios + ") AND c.CANT_PREV > 0 AND c.COD1_ART = '" + drReg["COD1_ART"].ToString() + "'";
                    decimal eqCol1 = Convert.ToDecimal(db.stringValor("SELECT EQV_UND FROM tblUndCosPreArt WHERE COD_UND = @p0 AND COD1_ART = @p1;", drReg["COD_UND"].ToString(), drReg["COD1_ART"].ToString()));
                    decimal eqCol2;
                    DataTable drLineas = db.datatableBD(sQuery, folios.ToArray());

                    List<clsClases.ListaBackorderArticulosDetalle> lstDet = new List<clsClases.ListaBackorderArticulosDetalle>();
                    foreach (DataRow drC in drLineas.Rows)
                    {
                        eqCol2 = Convert.ToDecimal(db.stringValor("SELECT EQV_UND FROM tblUndCosPreArt WHERE COD_UND = @p0 AND COD1_ART = @p1;", drC["UND_PREV"].ToString(), drReg["COD1_ART"].ToString()));
                        // Each receipt is subtracted from the running remainder. For example, 10
                        // boxes (EQV 12) minus 24 pieces gives 8, and minus 1 more box gives 7.
                        valorBackorder = funcionBackorder(valorBackorder, drReg["COD_UND"].ToString(), drReg["COD1_ART"].ToString(), drC["UND_PREV"].ToString(), Convert.ToDecimal(drC["CANT_PREV"].ToString()));
                        // Each receipt is shown in the backorder's unit. For example, 24 pieces
                        // with eqCol2 1 and eqCol1 12 shows "2.000".
                        lstDet.Add(item: new clsClases.ListaBackorderArticulosDetalle
                        {
                            FOLIO = drC["FOLIO"].ToString(),
                            COD_ALM = drC["COD_ALM"].ToString(),
                            FECHA = string.Format("{0:dd/MMM/yyyy}", drC["FEC_PREV"].ToString()).Substring(0, 10),
                            CANT_PREV = ( Convert.ToDecimal(drC["CANT_PREV"].ToString()) * eqCol2 / eqCol1).ToString("N3")
                        });
                    }

                    // BACKORDER is the amount left after every receipt and can be negative when
                    // more was received than was backordered.
                    listado.Add(item: new clsClases.ListaBackorderArticulos
                    {
                        COD1_ART = drReg["COD1_ART"].ToString(),
                        DES1_ART = drReg["DES1_ART"].ToString(),
                        COD_UND = drReg["COD_UND"].ToString(),
                        BACKORDER = valorBackorder.ToString("N3"),
                        Detalle = lstDet
                    });
                }
            }
            else
            {
                sMensaje = "No se encontraron resultados.";
                iError = 2;
            }
        }
        catch (Exception er)
        {
            sMensaje = "Error: " + er.Message;
            iError = 1;
        }

        respuesta.Mensaje = sMensaje;
        respuesta.Estatus = iError;
        respuesta.Lista = listado;
        return JsonConvert.SerializeObject(respuesta);
    }

    /// <summary>
    /// Returns total counted quantities per article and unit for the supplier's previos with
    /// ESTATUS 8, 9 or 12, optionally limited to one order reference. Any failure returns an empty
    /// table instead of throwing.
    /// </summary>
    public static DataTable ConsultasBackorder_CantidadesEnPrevios(string sCodProv, string sFolio)
    {
        clsBaseDatos db = new clsBaseDatos();
        string sQuery = "SELECT COD1_ART, UND_PREV, SUM(CANT_PREV) AS CANT_PREV FROM tblPrevioCompraEnc INNER JOIN tblPrevioCompraRen ON tblPrevioCompraRen.FOLIO = tblPrevioCompraEnc.FOLIO WHERE COD_PROV = @p0 AND ESTATUS IN (8,9,12) ";
        if (!sFolio.Equals(string.Empty))
        {
            // IN (@p1) holds a single parameter, so it matches one folio value as a whole.
            sQuery += " AND REF_OC IN (@p1) ";
        }
        sQuery += "GROUP BY COD1_ART, UND_PREV HAVING (CANT_PREV) > 0;";

        try
        {
            // sFolio is passed even when the filter was not added. In that case it is simply not
            // referenced by the SQL.
            return db.datatableBD(sQuery, sCodProv, sFolio);
        }
        catch
        {
            return new DataTable();
        }
    }
    #endregion Consultas Backorder
}
