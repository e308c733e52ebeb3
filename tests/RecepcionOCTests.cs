/*
 * Runs the service methods against a shared test database. Each test parses the JSON reply and
 * checks it, or reads the tables back with SQL. Because all tests share one database, the
 * constructor empties every table and reseeds a small catalog before each test. The catalog has
 * one order of 2 boxes (24 pieces) of A1, so unit conversions can be traced by hand. The static
 * constructor hosts the certificate service once; its two operations always return a fixed
 * rejection with Codigo 1. Only the warehouse test goes through a published SOAP endpoint. The
 * other tests call the class in process.
 */
using System;
using System.Data;
using System.Linq;
using System.ServiceModel;
using Newtonsoft.Json.Linq;
using Xunit;

/// <summary>
/// Pruebas de RecepcionOC contra la base recepcionoc_test (tests/App.config) y el stand-in del
/// servicio de certificados, que siempre rechaza. Cada prueba parte de las tablas vacias y un catalogo:
/// proveedor P1, articulo A1 (PZA = 1, CJA = 12), almacenes ALM1 y ALM2, y la OC1 de 2 CJA de A1.
/// </summary>
public class RecepcionOCTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so each test gets its own service object.
    /// </summary>
    private readonly RecepcionOC servicio = new RecepcionOC();

    static RecepcionOCTests()
    {
        // Opened once for the whole class and never closed, so the Login and serial checks always
        // have a certificate service that answers.
        new ServiceHost(typeof(CertificadosStub.ServicioCertificados)).Open();
    }

    public RecepcionOCTests()
    {
        clsBaseDatos db = new clsBaseDatos();
        // Every table listed by SHOW TABLES is truncated, including folio counters and previos, so
        // folio numbering restarts for each test.
        foreach (DataRow tabla in db.datatableBD("SHOW TABLES").Rows)
        {
            db.ejecuta("TRUNCATE TABLE " + tabla[0]);
        }
        Sql("INSERT INTO tblCatProveedor VALUES ('P1','Papelera del Norte',1,1,0)",
            "INSERT INTO tblCatArticulos VALUES ('A1','Lapiz')",
            "INSERT INTO tblCatUnidades VALUES ('PZA','Pieza'),('CJA','Caja')",
            "INSERT INTO tblUndCosPreArt VALUES ('A1','PZA',1,'7501',0,0,10),('A1','CJA',12,'7502',0,0,120)",
            "INSERT INTO tblcatalmacenes VALUES ('ALM1','Central',0),('ALM2','Norte',0),('ALM3','Baja',1)",
            "INSERT INTO tblexiporalmacen VALUES ('A1','ALM1')",
            "INSERT INTO tblSucursales VALUES ('S01',1)",
            "INSERT INTO tblOComEnc VALUES ('OC1','OC1','2026-01-10','P1',4)",
            "INSERT INTO tblOComRen VALUES ('OC1','A1','CJA',2,2,120)");
    }

    /// <summary>
    /// Each statement must report success. The statement text is the assertion message, so a
    /// failing insert names itself.
    /// </summary>
    private static void Sql(params string[] sentencias)
    {
        clsBaseDatos db = new clsBaseDatos();
        foreach (string sentencia in sentencias)
        {
            Assert.True(db.ejecuta(sentencia), sentencia);
        }
    }

    /// <summary>
    /// Returns the first value of the query as a string. GROUP_CONCAT queries use it to check many
    /// rows at once.
    /// </summary>
    private static string Valor(string sentencia)
    {
        return new clsBaseDatos().stringValor(sentencia);
    }

    /// <summary>
    /// Inserts a previo header for provider P1 and handheld H1 with the given status. Passing an
    /// empty oc makes a previo without an order.
    /// </summary>
    private static void Previo(string folio, string oc, int estatus, string almacen = "ALM1")
    {
        Sql("INSERT INTO tblPrevioCompraEnc VALUES ('" + folio + "','" + oc + "','H1','P1','" + almacen + "','2026-01-15','2026-01-15','09:00:00','10:00:00'," + estatus + ",'U1','','')");
    }

    /// <summary>
    /// Adds the A1 line to a previo: 2 boxes ordered at cost 120, base unit PZA, plus the unit and
    /// quantity counted on the handheld.
    /// </summary>
    private static void Linea(string folio, string undPrev, string cantPrev)
    {
        Sql("INSERT INTO tblPrevioCompraRen VALUES ('" + folio + "','A1','PZA','CJA',2,120,'" + undPrev + "'," + cantPrev + ",120)");
    }

    /// <summary>
    /// Formats the counted unit and quantity as, for example, "CJA 2.000", so one assertion checks
    /// both.
    /// </summary>
    private static string CantidadEnPrevio(string folio)
    {
        return Valor("SELECT CONCAT(UND_PREV, ' ', CANT_PREV) FROM tblPrevioCompraRen WHERE FOLIO = '" + folio + "' AND COD1_ART = 'A1'");
    }

    /// <summary>
    /// Creates a previo for OC1 with one box of A1. It fails the test unless Estatus is 0, and
    /// returns the new folio.
    /// </summary>
    private string PrimerArt()
    {
        JObject respuesta = JObject.Parse(servicio.AgregaPrimerArt1("{REF_DOC:'OC1',ID_HH:'H1',COD_PROV:'P1',COD_ALM:'ALM1',USU_HH:'U1',Articulo:{COD1_ART:'A1',UND_PREV:'CJA',CANT_PREV:'1',COSTO_PREV:'120'}}"));
        Assert.Equal(0, (int)respuesta["Estatus"]);
        return (string)respuesta["Folio"];
    }

    [Fact]
    public void BuscarProveedores_PorCodigoPorNombreYSinCoincidencia()
    {
        // The same filter matches on the provider code and on part of the name.
        Assert.Equal("Papelera del Norte", (string)JObject.Parse(servicio.BuscarProveedores("P1"))["Lista"][0]["NOM_PROV"]);
        Assert.Equal("P1", (string)JObject.Parse(servicio.BuscarProveedores("Norte"))["Lista"][0]["COD_PROV"]);

        JObject ninguno = JObject.Parse(servicio.BuscarProveedores("Zapatos"));
        // With no match, Estatus is 1 and Lista is still present but empty.
        Assert.Equal(1, (int)ninguno["Estatus"]);
        Assert.Empty(ninguno["Lista"]);

        Sql("INSERT INTO tblCatProveedor VALUES ('P2','Papeleria D''Alba',1,1,0)");
        // The name is stored with a doubled quote in SQL. The search text carries a raw
        // apostrophe, which must still match the single row.
        Assert.Equal("P2", (string)JObject.Parse(servicio.BuscarProveedores("D'Alba"))["Lista"].Single()["COD_PROV"]);
    }

    [Fact]
    public void ConsultarProveedor_ListaOCConBackorderYPreviosSinOC()
    {
        // F1 is at status 11 with no lines, so nothing counts as received and the whole order
        // stays pending.
        Previo("F1", "OC1", 11);
        Previo("F9", "", 11);
        Linea("F9", "PZA", "5");

        JObject respuesta = JObject.Parse(servicio.ConsultarProveedor("{COD_PROV:'P1',COD_ALM:'ALM1'}"));

        JToken oc = respuesta["Lista"].Single();
        Assert.Equal("OC1", (string)oc["FOL_OCOM"]);
        Assert.Equal("F1", (string)oc["FOLIODEPREVIO"]);
        // The pending amount stays in the order's unit: 2 boxes, each equal to 12 pieces.
        Assert.Equal("2.000", (string)oc["ListaDetalle"][0]["CAN_ART"]);
        Assert.Equal("12.000", (string)oc["ListaDetalle"][0]["UNIDAD"]["equivalencia"]);
        // F9 has no order, so it is listed separately with its 5 pieces.
        JToken sinOC = respuesta["ListaSinOC"].Single();
        Assert.Equal("F9", (string)sinOC["FOLIODEPREVIO"]);
        Assert.Equal("5.000", (string)sinOC["ListaDetalle"][0]["CAN_ART"]);
    }

    [Fact]
    public void Backorder_TrasRecepcionFinalizadaQuedaLoPendienteEnUnidadDeLaOC()
    {
        // A finalized previo (status 8) with 18 pieces equals 18/12 = 1.5 boxes, which leaves 2 -
        // 1.5 = 0.5 boxes pending.
        Previo("F1", "OC1", 8);
        Linea("F1", "PZA", "18");

        JToken detalle = JObject.Parse(servicio.ConsultarProveedor("{COD_PROV:'P1',COD_ALM:'ALM1'}"))["Lista"][0]["ListaDetalle"][0];
        Assert.Equal("0.500", (string)detalle["CAN_ART"]);
        Assert.Equal("CJA", (string)detalle["UNIDAD"]["cod_und"]);

        Assert.Equal("OC1", (string)JObject.Parse(servicio.ConsultasBackorder_OCPorRecibir("P1"))["Lista"].Single()["FOL_OCOM"]);
        JToken articulo = JObject.Parse(servicio.ConsultasBackorder_Articulos("[{FOL_OCOM:'OC1'}]"))["Lista"].Single();
        Assert.Equal("0.500", (string)articulo["BACKORDER"]);
        Assert.Equal("F1", (string)articulo["Detalle"][0]["FOLIO"]);
        // The detail shows what was received converted to the order unit: 18 pieces become 1.500
        // boxes.
        Assert.Equal("1.500", (string)articulo["Detalle"][0]["CANT_PREV"]);

        // The static helper returns the raw DataTable, before conversion, in the unit and quantity
        // counted: PZA 18.
        DataRow enPrevios = RecepcionOC.ConsultasBackorder_CantidadesEnPrevios("P1", "OC1").Rows.Cast<DataRow>().Single();
        Assert.Equal("PZA", enPrevios["UND_PREV"].ToString());
        Assert.Equal(18m, (decimal)enPrevios["CANT_PREV"]);
    }

    [Fact]
    public void RetencionesSinOC_ListaLosPreviosSinOCDelAlmacen()
    {
        Previo("F1", "OC1", 11);
        // F8 also has no order but belongs to ALM2, so it is filtered out.
        Previo("F8", "", 11, "ALM2");
        Previo("F9", "", 11);

        JObject respuesta = JObject.Parse(servicio.RetencionesSinOC("{COD_PROV:'P1',COD_ALM:'ALM1'}"));

        // F1 is excluded because it has an order. Only F9 qualifies.
        Assert.Equal("F9", (string)respuesta["Lista"].Single()["FOLIODEPREVIO"]);
    }

    [Fact]
    public void DespliegaOC_SeparaLoQueExcedeLaOC()
    {
        // 30 pieces counted against 24 ordered (2 boxes of 12).
        Previo("F1", "OC1", 11);
        Linea("F1", "PZA", "30");

        JObject respuesta = JObject.Parse(servicio.DespliegaOC("{Previo:'F1',OC:'OC1'}"));

        // The ordered part is capped at 24. The extra 6 go to the complement list.
        Assert.Equal("24.000", (string)respuesta["ListaDetalleOrdinales"].Single()["CAN_ART"]);
        Assert.Equal("6.000", (string)respuesta["ListaDetalleComplemento"].Single()["CAN_ART"]);
    }

    [Fact]
    public void AgregaArt_SumaEnLaMismaUnidad()
    {
        Previo("F1", "OC1", 11);
        Linea("F1", "CJA", "1");

        // Adding 1 box to an existing 1-box line adds to it rather than creating a second line.
        JObject respuesta = JObject.Parse(servicio.AgregaArt("{FOLIO:'F1',COD1_ART:'A1',UND_PREV:'CJA',CANT_PREV:'1',COSTO_PREV:'120'}"));

        Assert.Equal(0, (int)respuesta["Estatus"]);
        Assert.Equal("CJA 2.000", CantidadEnPrevio("F1"));

        // The order gets a second article. F2 starts with no lines, so the A1 line must end up
        // with exactly the one box added.
        Sql("INSERT INTO tblOComRen VALUES ('OC1','A2','PZA',5,5,5)");
        Previo("F2", "OC1", 11);
        servicio.AgregaArt("{FOLIO:'F2',COD1_ART:'A1',UND_PREV:'CJA',CANT_PREV:'1',COSTO_PREV:'120'}");
        Assert.Equal("CJA 1.000", CantidadEnPrevio("F2"));
    }

    [Fact]
    public void AgregaPrimerArt1_CreaElPrevioConLasLineasDeLaOC()
    {
        string folio = PrimerArt();

        // A new previo is tied to the order and starts at status 11.
        Assert.Equal("11", Valor("SELECT ESTATUS FROM tblPrevioCompraEnc WHERE FOLIO = '" + folio + "' AND REF_OC = 'OC1'"));
        Assert.Equal("CJA 1.000", CantidadEnPrevio(folio));
        TimeSpan horaIni = TimeSpan.Parse(Valor("SELECT HORA_INI FROM tblPrevioCompraEnc WHERE FOLIO = '" + folio + "'"));
        // HORA_INI must be the current server time, within one minute.
        Assert.InRange((DateTime.Now.TimeOfDay - horaIni).TotalMinutes, -1, 1);
    }

    [Fact]
    public void Folios_SonConsecutivosYUsanElExtraCuandoSeAgotan()
    {
        // The folio is branch S01 (from tblSucursales), then the code PREV, then a 10-digit
        // counter starting at 1.
        Assert.Equal("S01PREV0000000001", PrimerArt());
        Assert.Equal("S01PREV0000000002", PrimerArt());

        // Once the counter is marked exhausted, the next folio uses FOL_EXTRA as its number.
        Sql("UPDATE tblFolioGralesCom SET AGOTADO = 1, FOL_EXTRA = '0000000500' WHERE COD_FOL = 'PREV'");
        Assert.Equal("S01PREV0000000500", PrimerArt());
    }

    [Fact]
    public void Folios_DosHHALaVezNoRepitenFolio()
    {
        // Eight calls run in parallel. Any two that read the same counter value would produce
        // duplicate folios.
        string[] folios = Enumerable.Range(0, 8).AsParallel().WithDegreeOfParallelism(8).Select(i => PrimerArt()).ToArray();

        Assert.Equal(8, folios.Distinct().Count());
    }

    [Fact]
    public void AgregaArticulo_CreaPrevioYConvierteUnaCajaMasSeisPiezasEnPiezas()
    {
        // An empty FOLIO makes the call create the previo and return its folio.
        string folio = (string)JObject.Parse(servicio.AgregaArticulo("{FOLIO:'',REF_DOC:'OC1',ID_HH:'H1',COD_PROV:'P1',COD_ALM:'ALM1',USU_HH:'U1',Articulo:{COD1_ART:'A1',UND_PREV:'CJA',CANT_PREV:'1'}}"))["Folio"];
        Assert.Equal("CJA 1.000", CantidadEnPrevio(folio));

        // Adding pieces to a line held in boxes converts it to pieces: 1 × 12 + 6 = 18.
        JObject respuesta = JObject.Parse(servicio.AgregaArticulo("{FOLIO:'" + folio + "',REF_DOC:'OC1',Articulo:{COD1_ART:'A1',UND_PREV:'PZA',CANT_PREV:'6'}}"));

        Assert.Equal(0, (int)respuesta["Estatus"]);
        Assert.Equal("PZA 18.000", CantidadEnPrevio(folio));
    }

    [Fact]
    public void BorrarArt_RestaLaCantidadDelPrevio()
    {
        Previo("F1", "OC1", 11);
        Linea("F1", "PZA", "18");

        // Removing 6 pieces from 18 leaves 12, in the same unit.
        JObject respuesta = JObject.Parse(servicio.BorrarArt("{FOLIO:'F1',COD1_ART:'A1',UND_PREV:'PZA',CANT_PREV:'6'}"));

        Assert.Equal(0, (int)respuesta["Estatus"]);
        Assert.Equal("PZA 12.000", CantidadEnPrevio("F1"));
    }

    [Fact]
    public void RetencionFinalizaYCancela_CambianElEstatusDelPrevio()
    {
        // All three start at status 7, so each call's effect shows up separately.
        Previo("F1", "OC1", 7);
        Previo("F2", "OC1", 7);
        Previo("F3", "OC1", 7);

        servicio.RetencionRecepcion("F1");
        servicio.FinalizaRecepcion("F2");
        servicio.CancelarRecepcion("F3");

        // The retention, finalize and cancel calls leave statuses 11, 8 and 2 respectively.
        Assert.Equal("F1:11,F2:8,F3:2", Valor("SELECT GROUP_CONCAT(FOLIO, ':', ESTATUS ORDER BY FOLIO) FROM tblPrevioCompraEnc"));
    }

    [Fact]
    public void GenerarPrevioDeRecepcion_CreaSoloElPrevioQueFalta()
    {
        // The user row lets the header store the user's name instead of the code U1.
        Sql("INSERT INTO tblUsuarios VALUES ('U1','Juan Perez Lopez','',1,0)",
            "INSERT INTO tblOComRen VALUES ('OC2','A1','CJA',3,3,120)");
        Previo("F1", "OC1", 11);

        // OC1 already has F1, so this must not add a second header for it. It still returns true.
        Assert.True(servicio.GenerarPrevioDeRecepcion("OC1", "P1", "ALM1", "U1", "H1"));
        Assert.True(servicio.GenerarPrevioDeRecepcion("OC2", "P1", "ALM1", "U1", "H1"));

        Assert.Equal("OC1,OC2", Valor("SELECT GROUP_CONCAT(REF_OC ORDER BY REF_OC) FROM tblPrevioCompraEnc"));
        // USU_HH holds the first two words of the user's name, and the new previo starts at status
        // 7.
        Assert.Equal("Juan Perez 7", Valor("SELECT CONCAT(USU_HH, ' ', ESTATUS) FROM tblPrevioCompraEnc WHERE REF_OC = 'OC2'"));
        // Only OC2's lines exist in the line table, since F1 was inserted without lines.
        Assert.Equal("CJA 3.000", Valor("SELECT CONCAT(UND_OC, ' ', CANT_OC) FROM tblPrevioCompraRen"));

        // Two lines of the same article and unit, 1 and 2 boxes.
        Sql("INSERT INTO tblOComRen VALUES ('OC3','A1','CJA',1,1,120),('OC3','A1','CJA',2,2,120)");
        Assert.True(servicio.GenerarPrevioDeRecepcion("OC3", "P1", "ALM1", "U1", "H1"));
        // They are merged into one line: 1 + 2 = 3 boxes.
        Assert.Equal("CJA 3.000", Valor("SELECT GROUP_CONCAT(UND_OC, ' ', CANT_OC) FROM tblPrevioCompraRen INNER JOIN tblPrevioCompraEnc ON tblPrevioCompraRen.FOLIO = tblPrevioCompraEnc.FOLIO WHERE REF_OC = 'OC3'"));
    }

    [Fact]
    public void ListaUnidadesArt_DaLasUnidadesConSuEquivalencia()
    {
        JToken caja = JObject.Parse(servicio.ListaUnidadesArt("A1"))["Lista"].Single(u => (string)u["cod_und"] == "CJA");

        Assert.Equal("Caja", (string)caja["desc"]);
        // The equivalence is the number of base units per box.
        Assert.Equal("12.000", (string)caja["equivalencia"]);
    }

    [Fact]
    public void ConsultaArticulo_PorCodigoDaLaUnidadBase()
    {
        JToken articulo = JObject.Parse(servicio.ConsultaArticulo("A1", "ALM1"))["Articulo"];

        Assert.Equal("Lapiz", (string)articulo["DES1_ART"]);
        // Searching by article code resolves to the base unit, whose factor is 1.
        Assert.Equal("PZA", (string)articulo["UNIDAD"]["cod_und"]);
    }

    [Fact]
    public void ConsultaArticulo_PorCodigoDeBarrasPorCodigoExtraYFueraDelAlmacen()
    {
        Sql("INSERT INTO tblCodArticuloExtra VALUES ('A1','X-A1')");

        // Barcode 7502 is registered on the box row, so the unit returned is CJA, not PZA.
        Assert.Equal("CJA", (string)JObject.Parse(servicio.ConsultaArticulo("7502", "ALM1"))["Articulo"]["UNIDAD"]["cod_und"]);
        Assert.Equal("A1", (string)JObject.Parse(servicio.ConsultaArticulo("X-A1", "ALM1"))["Articulo"]["COD1_ART"]);
        // A1 has no tblexiporalmacen row for ALM2, which gives Estatus 2.
        Assert.Equal(2, (int)JObject.Parse(servicio.ConsultaArticulo("A1", "ALM2"))["Estatus"]);
    }

    [Fact]
    public void ListaAlmacenes_PorSOAPDesdeElServicioPublicado()
    {
        // The address comes from the configuration. The host is closed in finally so that later
        // runs can reopen the same address.
        ServiceHost host = new ServiceHost(typeof(RecepcionOC));
        host.Open();
        try
        {
            IRecepcionOC cliente = new ChannelFactory<IRecepcionOC>(new BasicHttpBinding(), host.Description.Endpoints[0].Address).CreateChannel();

            JArray almacenes = (JArray)JObject.Parse(cliente.ListaAlmacenes())["Almacenes"];

            // ALM3 carries flag 1 in the catalog and must not be listed. Sorting makes the check
            // independent of the reply order.
            Assert.Equal(new[] { "ALM1", "ALM2" }, almacenes.Select(a => (string)a["Id"]).OrderBy(a => a));
        }
        finally
        {
            host.Close();
        }
    }

    [Fact]
    public void LoginYValidaStsSerial_ElServicioDeCertificadosRechaza()
    {
        Sql("INSERT INTO tblUsuarios VALUES ('U1','Juan','',1,0)");

        // The certificate service rejects every serial, so the status check fails with Estatus 1.
        JObject sts = JObject.Parse(servicio.ValidaStsSerial("HH-0001"));
        Assert.Equal(1, (int)sts["Estatus"]);

        JObject login = JObject.Parse(servicio.Login("U1", "clave", "HH-0001"));
        Assert.Equal(1, (int)login["Estatus"]);
        // Login passes on the certificate service's message and returns no user, even though U1
        // exists.
        Assert.Equal((string)sts["Mensaje"], (string)login["Mensaje"]);
        Assert.Null((string)login["Usuario"]);
    }

    [Fact]
    public void ValidaSerial_SerieConocidaLaRechazaElServicioYDesconocidaDa999()
    {
        Sql("INSERT INTO tblSeries VALUES ('SERIE1')");

        // A series found in tblSeries reaches the certificate check and gets its rejection,
        // Estatus 1.
        Assert.Equal(1, (int)JObject.Parse(servicio.ValidaSerial("{SerialActivacion:'HH-0001',Serie:'SERIE1'}"))["Estatus"]);
        // A series missing from tblSeries gives Estatus 999.
        Assert.Equal(999, (int)JObject.Parse(servicio.ValidaSerial("{SerialActivacion:'HH-0001',Serie:'SERIE9'}"))["Estatus"]);
    }

    [Fact]
    public void ConsultasRecepciones_OCRecibidasRecepcionesYArticulos()
    {
        // Only F1 is finalized (status 8), so F2 at status 11 must not appear in the receipt
        // queries.
        Previo("F1", "OC1", 8);
        Previo("F2", "OC1", 11);
        Linea("F1", "PZA", "18");

        Assert.Equal("OC1", (string)JObject.Parse(servicio.ConsultasRecepciones_OCRecibidas("P1", "2026-01-15"))["Lista"].Single()["REF_OC"]);
        // Receipts can be filtered by order with an empty provider, or by provider with an empty
        // order. Both find F1.
        Assert.Equal("F1", (string)JObject.Parse(servicio.ConsultasRecepciones_Recepciones("OC1", "", "2026-01-15"))["Lista"].Single()["FOLIO"]);
        Assert.Equal("F1", (string)JObject.Parse(servicio.ConsultasRecepciones_Recepciones("", "P1", "2026-01-15"))["Lista"].Single()["FOLIO"]);
        JToken articulo = JObject.Parse(servicio.ConsultasRecepciones_Articulos("F1"))["Lista"].Single();
        Assert.Equal("Lapiz", (string)articulo["DES1_ART"]);
        // Here the quantity stays as counted, 18 pieces, unlike the difference query.
        Assert.Equal("18.000", (string)articulo["CANT_PREV"]);
    }

    [Fact]
    public void ConsultasDiferencias_FoliosArticulosEnUnidadDeLaOCYFolioDesconocido()
    {
        Previo("F1", "OC1", 8);
        Linea("F1", "PZA", "18");

        Assert.Equal("F1", (string)JObject.Parse(servicio.ConsultasDiferencias_Folios("P1", "2026-01-15"))["Lista"].Single()["FOLIO"]);
        JToken diferencia = JObject.Parse(servicio.ConsultasDiferencias_Articulos("F1"))["Lista"].Single();
        // 18 pieces become 1.5 boxes, and 1.5 - 2 ordered gives a difference of -0.5.
        Assert.Equal("1.500", (string)diferencia["CANT_PREV"]);
        Assert.Equal("-0.500", (string)diferencia["CANT_DIFF"]);

        // An unknown folio returns Estatus 1.
        Assert.Equal(1, (int)JObject.Parse(servicio.ConsultasDiferencias_Articulos("F0"))["Estatus"]);
    }

    [Fact]
    public void BaseDatosODBC_ConexionBDYTestConexion()
    {
        clsBaseDatos db = new clsBaseDatos();

        db.ConexionBD("Driver=MariaDB Unicode;Server=127.0.0.1;Port=3306;Database=recepcionoc_test;User=recepcionoc;Password=recepcionoc;");
        // TestConexion answers "S" or "N".
        Assert.Equal("S", db.TestConexion());

        clsBaseDatos otra = new clsBaseDatos();
        otra.ConexionBD("Driver=MariaDB Unicode;Server=127.0.0.1;Port=3306;Database=recepcionoc_test;User=recepcionoc;Password=equivocada;");
        // A failed connection on another instance does not affect the first one, which still
        // answers "S".
        Assert.Equal("N", otra.TestConexion());
        Assert.Equal("S", db.TestConexion());
    }
}
