namespace WsCertificados {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class ServiceClient : System.ServiceModel.ClientBase<WsCertificados.IService>, WsCertificados.IService {
        
        public ServiceClient() {
        }

        public ServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }

        public ServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public ServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public ServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        public string DespliegaFabricantes() {
            return base.Channel.DespliegaFabricantes();
        }

        public System.Threading.Tasks.Task<string> DespliegaFabricantesAsync() {
            return base.Channel.DespliegaFabricantesAsync();
        }

        public string DespliegaTiposCertificados() {
            return base.Channel.DespliegaTiposCertificados();
        }

        public System.Threading.Tasks.Task<string> DespliegaTiposCertificadosAsync() {
            return base.Channel.DespliegaTiposCertificadosAsync();
        }

        public string DespliegaEsquemasCertificados() {
            return base.Channel.DespliegaEsquemasCertificados();
        }

        public System.Threading.Tasks.Task<string> DespliegaEsquemasCertificadosAsync() {
            return base.Channel.DespliegaEsquemasCertificadosAsync();
        }

        public string DespliegaProductos() {
            return base.Channel.DespliegaProductos();
        }

        public System.Threading.Tasks.Task<string> DespliegaProductosAsync() {
            return base.Channel.DespliegaProductosAsync();
        }

        public string DespliegaTiposSalida(string Id) {
            return base.Channel.DespliegaTiposSalida(Id);
        }

        public System.Threading.Tasks.Task<string> DespliegaTiposSalidaAsync(string Id) {
            return base.Channel.DespliegaTiposSalidaAsync(Id);
        }

        public string DespliegaSolicitudes(string Certificado) {
            return base.Channel.DespliegaSolicitudes(Certificado);
        }

        public System.Threading.Tasks.Task<string> DespliegaSolicitudesAsync(string Certificado) {
            return base.Channel.DespliegaSolicitudesAsync(Certificado);
        }

        public string DespliegaCertificados(string Opcion, string IDFabricante, string IDTipo, string IDEsquema, string IDProducto, string Fisico, string IDPerfil, string IDUsuario) {
            return base.Channel.DespliegaCertificados(Opcion, IDFabricante, IDTipo, IDEsquema, IDProducto, Fisico, IDPerfil, IDUsuario);
        }

        public System.Threading.Tasks.Task<string> DespliegaCertificadosAsync(string Opcion, string IDFabricante, string IDTipo, string IDEsquema, string IDProducto, string Fisico, string IDPerfil, string IDUsuario) {
            return base.Channel.DespliegaCertificadosAsync(Opcion, IDFabricante, IDTipo, IDEsquema, IDProducto, Fisico, IDPerfil, IDUsuario);
        }

        public string DespliegaCertificadosPorUsuario(string IDMayorista) {
            return base.Channel.DespliegaCertificadosPorUsuario(IDMayorista);
        }

        public System.Threading.Tasks.Task<string> DespliegaCertificadosPorUsuarioAsync(string IDMayorista) {
            return base.Channel.DespliegaCertificadosPorUsuarioAsync(IDMayorista);
        }

        public string DespliegaSolicitudSeriesCertificado(string IDSolicitud) {
            return base.Channel.DespliegaSolicitudSeriesCertificado(IDSolicitud);
        }

        public System.Threading.Tasks.Task<string> DespliegaSolicitudSeriesCertificadoAsync(string IDSolicitud) {
            return base.Channel.DespliegaSolicitudSeriesCertificadoAsync(IDSolicitud);
        }

        public string DespliegaDatosSolicitud(string IDSolicitud) {
            return base.Channel.DespliegaDatosSolicitud(IDSolicitud);
        }

        public System.Threading.Tasks.Task<string> DespliegaDatosSolicitudAsync(string IDSolicitud) {
            return base.Channel.DespliegaDatosSolicitudAsync(IDSolicitud);
        }

        public string RecibirLoteCertificadosPorUsuario(string UsuarioRec, string IDPerfil, string IDLote) {
            return base.Channel.RecibirLoteCertificadosPorUsuario(UsuarioRec, IDPerfil, IDLote);
        }

        public System.Threading.Tasks.Task<string> RecibirLoteCertificadosPorUsuarioAsync(string UsuarioRec, string IDPerfil, string IDLote) {
            return base.Channel.RecibirLoteCertificadosPorUsuarioAsync(UsuarioRec, IDPerfil, IDLote);
        }

        public bool ValidarCertificadoLote(string Usuario, string UsuarioRec, string IDPerfil, string IDLote, string Certificado) {
            return base.Channel.ValidarCertificadoLote(Usuario, UsuarioRec, IDPerfil, IDLote, Certificado);
        }

        public System.Threading.Tasks.Task<bool> ValidarCertificadoLoteAsync(string Usuario, string UsuarioRec, string IDPerfil, string IDLote, string Certificado) {
            return base.Channel.ValidarCertificadoLoteAsync(Usuario, UsuarioRec, IDPerfil, IDLote, Certificado);
        }

        public string ValidarSalidaCertificado(string json) {
            return base.Channel.ValidarSalidaCertificado(json);
        }

        public System.Threading.Tasks.Task<string> ValidarSalidaCertificadoAsync(string json) {
            return base.Channel.ValidarSalidaCertificadoAsync(json);
        }

        public string DespliegaDatosCertificadoSalida(string Certificado) {
            return base.Channel.DespliegaDatosCertificadoSalida(Certificado);
        }

        public System.Threading.Tasks.Task<string> DespliegaDatosCertificadoSalidaAsync(string Certificado) {
            return base.Channel.DespliegaDatosCertificadoSalidaAsync(Certificado);
        }

        public string DespliegaProductosCorte(string json) {
            return base.Channel.DespliegaProductosCorte(json);
        }

        public System.Threading.Tasks.Task<string> DespliegaProductosCorteAsync(string json) {
            return base.Channel.DespliegaProductosCorteAsync(json);
        }

        public string DespliegaConsultaProductosCorte(string json) {
            return base.Channel.DespliegaConsultaProductosCorte(json);
        }

        public System.Threading.Tasks.Task<string> DespliegaConsultaProductosCorteAsync(string json) {
            return base.Channel.DespliegaConsultaProductosCorteAsync(json);
        }

        public string DespliegaConsultaCortes(string json) {
            return base.Channel.DespliegaConsultaCortes(json);
        }

        public System.Threading.Tasks.Task<string> DespliegaConsultaCortesAsync(string json) {
            return base.Channel.DespliegaConsultaCortesAsync(json);
        }

        public string PedidosCertificados(string json) {
            return base.Channel.PedidosCertificados(json);
        }

        public System.Threading.Tasks.Task<string> PedidosCertificadosAsync(string json) {
            return base.Channel.PedidosCertificadosAsync(json);
        }

        public string CertificadosVendidosPorProducto(string json) {
            return base.Channel.CertificadosVendidosPorProducto(json);
        }

        public System.Threading.Tasks.Task<string> CertificadosVendidosPorProductoAsync(string json) {
            return base.Channel.CertificadosVendidosPorProductoAsync(json);
        }

        public string CertificadosProductosRecientes(string json) {
            return base.Channel.CertificadosProductosRecientes(json);
        }

        public System.Threading.Tasks.Task<string> CertificadosProductosRecientesAsync(string json) {
            return base.Channel.CertificadosProductosRecientesAsync(json);
        }

        public string AplicarCorteCertificadosProducto(string json) {
            return base.Channel.AplicarCorteCertificadosProducto(json);
        }

        public System.Threading.Tasks.Task<string> AplicarCorteCertificadosProductoAsync(string json) {
            return base.Channel.AplicarCorteCertificadosProductoAsync(json);
        }

        public string GeneraCertificados(int iNumCertificados, string IDFabricante, string IDUsuario, string IDTipo, string IDEsquema, string IDProducto, string Estatus, string Version) {
            return base.Channel.GeneraCertificados(iNumCertificados, IDFabricante, IDUsuario, IDTipo, IDEsquema, IDProducto, Estatus, Version);
        }

        public System.Threading.Tasks.Task<string> GeneraCertificadosAsync(int iNumCertificados, string IDFabricante, string IDUsuario, string IDTipo, string IDEsquema, string IDProducto, string Estatus, string Version) {
            return base.Channel.GeneraCertificadosAsync(iNumCertificados, IDFabricante, IDUsuario, IDTipo, IDEsquema, IDProducto, Estatus, Version);
        }

        public string AsignarCertificados(string json) {
            return base.Channel.AsignarCertificados(json);
        }

        public System.Threading.Tasks.Task<string> AsignarCertificadosAsync(string json) {
            return base.Channel.AsignarCertificadosAsync(json);
        }

        public string CancelarCertificado(string Usuario, string UsuarioMayorista, string Certificado) {
            return base.Channel.CancelarCertificado(Usuario, UsuarioMayorista, Certificado);
        }

        public System.Threading.Tasks.Task<string> CancelarCertificadoAsync(string Usuario, string UsuarioMayorista, string Certificado) {
            return base.Channel.CancelarCertificadoAsync(Usuario, UsuarioMayorista, Certificado);
        }

        public string Ventas(string json, int Cantidad) {
            return base.Channel.Ventas(json, Cantidad);
        }

        public System.Threading.Tasks.Task<string> VentasAsync(string json, int Cantidad) {
            return base.Channel.VentasAsync(json, Cantidad);
        }

        public string CantidadCertificados(string Usuario) {
            return base.Channel.CantidadCertificados(Usuario);
        }

        public System.Threading.Tasks.Task<string> CantidadCertificadosAsync(string Usuario) {
            return base.Channel.CantidadCertificadosAsync(Usuario);
        }

        public string CancelarVenta(string Usuario, string Certificado, string Folio) {
            return base.Channel.CancelarVenta(Usuario, Certificado, Folio);
        }

        public System.Threading.Tasks.Task<string> CancelarVentaAsync(string Usuario, string Certificado, string Folio) {
            return base.Channel.CancelarVentaAsync(Usuario, Certificado, Folio);
        }

        public string DespliegaCertificadosTrazabilidadPorUsuario(string Certificado, string IDMayorista) {
            return base.Channel.DespliegaCertificadosTrazabilidadPorUsuario(Certificado, IDMayorista);
        }

        public System.Threading.Tasks.Task<string> DespliegaCertificadosTrazabilidadPorUsuarioAsync(string Certificado, string IDMayorista) {
            return base.Channel.DespliegaCertificadosTrazabilidadPorUsuarioAsync(Certificado, IDMayorista);
        }

        public string DespliegaLicenciasReactivaciones(string Certificado, string IDUsuario) {
            return base.Channel.DespliegaLicenciasReactivaciones(Certificado, IDUsuario);
        }

        public System.Threading.Tasks.Task<string> DespliegaLicenciasReactivacionesAsync(string Certificado, string IDUsuario) {
            return base.Channel.DespliegaLicenciasReactivacionesAsync(Certificado, IDUsuario);
        }

        public string FoliosCertificados(string Usuario) {
            return base.Channel.FoliosCertificados(Usuario);
        }

        public System.Threading.Tasks.Task<string> FoliosCertificadosAsync(string Usuario) {
            return base.Channel.FoliosCertificadosAsync(Usuario);
        }

        public string ValidarReferencia(string json) {
            return base.Channel.ValidarReferencia(json);
        }

        public System.Threading.Tasks.Task<string> ValidarReferenciaAsync(string json) {
            return base.Channel.ValidarReferenciaAsync(json);
        }

        public string ValidaLicencia(string json) {
            return base.Channel.ValidaLicencia(json);
        }

        public System.Threading.Tasks.Task<string> ValidaLicenciaAsync(string json) {
            return base.Channel.ValidaLicenciaAsync(json);
        }

        public string ActualizarIDEmpresa(string json) {
            return base.Channel.ActualizarIDEmpresa(json);
        }

        public System.Threading.Tasks.Task<string> ActualizarIDEmpresaAsync(string json) {
            return base.Channel.ActualizarIDEmpresaAsync(json);
        }

        public string ReactivarCertificadoLicencia(string json) {
            return base.Channel.ReactivarCertificadoLicencia(json);
        }

        public System.Threading.Tasks.Task<string> ReactivarCertificadoLicenciaAsync(string json) {
            return base.Channel.ReactivarCertificadoLicenciaAsync(json);
        }

        public string BuscarCertificados(string json) {
            return base.Channel.BuscarCertificados(json);
        }

        public System.Threading.Tasks.Task<string> BuscarCertificadosAsync(string json) {
            return base.Channel.BuscarCertificadosAsync(json);
        }

        public string BuscarCertificadosParaDescargaEnvioCorreo(string json) {
            return base.Channel.BuscarCertificadosParaDescargaEnvioCorreo(json);
        }

        public System.Threading.Tasks.Task<string> BuscarCertificadosParaDescargaEnvioCorreoAsync(string json) {
            return base.Channel.BuscarCertificadosParaDescargaEnvioCorreoAsync(json);
        }

        public string BuscarCertificadosCanje(string json) {
            return base.Channel.BuscarCertificadosCanje(json);
        }

        public System.Threading.Tasks.Task<string> BuscarCertificadosCanjeAsync(string json) {
            return base.Channel.BuscarCertificadosCanjeAsync(json);
        }

        public string AgregarCanjeTrazabilidad(string json) {
            return base.Channel.AgregarCanjeTrazabilidad(json);
        }

        public System.Threading.Tasks.Task<string> AgregarCanjeTrazabilidadAsync(string json) {
            return base.Channel.AgregarCanjeTrazabilidadAsync(json);
        }

        public string SendAjax(string json) {
            return base.Channel.SendAjax(json);
        }

        public System.Threading.Tasks.Task<string> SendAjaxAsync(string json) {
            return base.Channel.SendAjaxAsync(json);
        }

        public string DespliegaTiposModulos() {
            return base.Channel.DespliegaTiposModulos();
        }

        public System.Threading.Tasks.Task<string> DespliegaTiposModulosAsync() {
            return base.Channel.DespliegaTiposModulosAsync();
        }

        public string DespliegaModulosCertificado(string json) {
            return base.Channel.DespliegaModulosCertificado(json);
        }

        public System.Threading.Tasks.Task<string> DespliegaModulosCertificadoAsync(string json) {
            return base.Channel.DespliegaModulosCertificadoAsync(json);
        }

        public string GeneraActivacionModulo(string json) {
            return base.Channel.GeneraActivacionModulo(json);
        }

        public System.Threading.Tasks.Task<string> GeneraActivacionModuloAsync(string json) {
            return base.Channel.GeneraActivacionModuloAsync(json);
        }

        public string ActualizaEstatusModuloSerialCertificado(string json) {
            return base.Channel.ActualizaEstatusModuloSerialCertificado(json);
        }

        public System.Threading.Tasks.Task<string> ActualizaEstatusModuloSerialCertificadoAsync(string json) {
            return base.Channel.ActualizaEstatusModuloSerialCertificadoAsync(json);
        }

        public string EliminaSerialModulo(string json) {
            return base.Channel.EliminaSerialModulo(json);
        }

        public System.Threading.Tasks.Task<string> EliminaSerialModuloAsync(string json) {
            return base.Channel.EliminaSerialModuloAsync(json);
        }

        public string ValidaSerial(string json) {
            return base.Channel.ValidaSerial(json);
        }

        public System.Threading.Tasks.Task<string> ValidaSerialAsync(string json) {
            return base.Channel.ValidaSerialAsync(json);
        }

        public string ValidaSerialRecepcionEnAlmacen(string json) {
            return base.Channel.ValidaSerialRecepcionEnAlmacen(json);
        }

        public System.Threading.Tasks.Task<string> ValidaSerialRecepcionEnAlmacenAsync(string json) {
            return base.Channel.ValidaSerialRecepcionEnAlmacenAsync(json);
        }

        public string ValidaSerialEstatusRecepcionEnAlmacen(string json) {
            return base.Channel.ValidaSerialEstatusRecepcionEnAlmacen(json);
        }

        public System.Threading.Tasks.Task<string> ValidaSerialEstatusRecepcionEnAlmacenAsync(string json) {
            return base.Channel.ValidaSerialEstatusRecepcionEnAlmacenAsync(json);
        }

        public string AplicaEsquemaActivaCertificado(string json) {
            return base.Channel.AplicaEsquemaActivaCertificado(json);
        }

        public System.Threading.Tasks.Task<string> AplicaEsquemaActivaCertificadoAsync(string json) {
            return base.Channel.AplicaEsquemaActivaCertificadoAsync(json);
        }

        public string DespliegaTrazabilidadCertificadosEsquema(string json) {
            return base.Channel.DespliegaTrazabilidadCertificadosEsquema(json);
        }

        public System.Threading.Tasks.Task<string> DespliegaTrazabilidadCertificadosEsquemaAsync(string json) {
            return base.Channel.DespliegaTrazabilidadCertificadosEsquemaAsync(json);
        }

        public string CambiaEsquemaCertificados(string json) {
            return base.Channel.CambiaEsquemaCertificados(json);
        }

        public System.Threading.Tasks.Task<string> CambiaEsquemaCertificadosAsync(string json) {
            return base.Channel.CambiaEsquemaCertificadosAsync(json);
        }

        public string DescontarSaldoTickets(string json) {
            return base.Channel.DescontarSaldoTickets(json);
        }

        public System.Threading.Tasks.Task<string> DescontarSaldoTicketsAsync(string json) {
            return base.Channel.DescontarSaldoTicketsAsync(json);
        }

        public string ConsultarEsquema(string json) {
            return base.Channel.ConsultarEsquema(json);
        }

        public System.Threading.Tasks.Task<string> ConsultarEsquemaAsync(string json) {
            return base.Channel.ConsultarEsquemaAsync(json);
        }

        public string TransferirTickets(string json) {
            return base.Channel.TransferirTickets(json);
        }

        public System.Threading.Tasks.Task<string> TransferirTicketsAsync(string json) {
            return base.Channel.TransferirTicketsAsync(json);
        }

        public string CancelarEsquema(string json) {
            return base.Channel.CancelarEsquema(json);
        }

        public System.Threading.Tasks.Task<string> CancelarEsquemaAsync(string json) {
            return base.Channel.CancelarEsquemaAsync(json);
        }
    }
}
