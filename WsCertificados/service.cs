#pragma warning disable 1591

namespace WsCertificados {
    using System;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="WsCertificados.IService")]
    public interface IService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/DespliegaFabricantes", ReplyAction="http://tempuri.org/IService/DespliegaFabricantesResponse")]
        string DespliegaFabricantes();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/DespliegaFabricantes", ReplyAction="http://tempuri.org/IService/DespliegaFabricantesResponse")]
        System.Threading.Tasks.Task<string> DespliegaFabricantesAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/DespliegaTiposCertificados", ReplyAction="http://tempuri.org/IService/DespliegaTiposCertificadosResponse")]
        string DespliegaTiposCertificados();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/DespliegaTiposCertificados", ReplyAction="http://tempuri.org/IService/DespliegaTiposCertificadosResponse")]
        System.Threading.Tasks.Task<string> DespliegaTiposCertificadosAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/DespliegaEsquemasCertificados", ReplyAction="http://tempuri.org/IService/DespliegaEsquemasCertificadosResponse")]
        string DespliegaEsquemasCertificados();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/DespliegaEsquemasCertificados", ReplyAction="http://tempuri.org/IService/DespliegaEsquemasCertificadosResponse")]
        System.Threading.Tasks.Task<string> DespliegaEsquemasCertificadosAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/DespliegaProductos", ReplyAction="http://tempuri.org/IService/DespliegaProductosResponse")]
        string DespliegaProductos();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/DespliegaProductos", ReplyAction="http://tempuri.org/IService/DespliegaProductosResponse")]
        System.Threading.Tasks.Task<string> DespliegaProductosAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/DespliegaTiposSalida", ReplyAction="http://tempuri.org/IService/DespliegaTiposSalidaResponse")]
        string DespliegaTiposSalida(string Id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/DespliegaTiposSalida", ReplyAction="http://tempuri.org/IService/DespliegaTiposSalidaResponse")]
        System.Threading.Tasks.Task<string> DespliegaTiposSalidaAsync(string Id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/DespliegaSolicitudes", ReplyAction="http://tempuri.org/IService/DespliegaSolicitudesResponse")]
        string DespliegaSolicitudes(string Certificado);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/DespliegaSolicitudes", ReplyAction="http://tempuri.org/IService/DespliegaSolicitudesResponse")]
        System.Threading.Tasks.Task<string> DespliegaSolicitudesAsync(string Certificado);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/DespliegaCertificados", ReplyAction="http://tempuri.org/IService/DespliegaCertificadosResponse")]
        string DespliegaCertificados(string Opcion, string IDFabricante, string IDTipo, string IDEsquema, string IDProducto, string Fisico, string IDPerfil, string IDUsuario);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/DespliegaCertificados", ReplyAction="http://tempuri.org/IService/DespliegaCertificadosResponse")]
        System.Threading.Tasks.Task<string> DespliegaCertificadosAsync(string Opcion, string IDFabricante, string IDTipo, string IDEsquema, string IDProducto, string Fisico, string IDPerfil, string IDUsuario);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/DespliegaCertificadosPorUsuario", ReplyAction="http://tempuri.org/IService/DespliegaCertificadosPorUsuarioResponse")]
        string DespliegaCertificadosPorUsuario(string IDMayorista);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/DespliegaCertificadosPorUsuario", ReplyAction="http://tempuri.org/IService/DespliegaCertificadosPorUsuarioResponse")]
        System.Threading.Tasks.Task<string> DespliegaCertificadosPorUsuarioAsync(string IDMayorista);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/DespliegaSolicitudSeriesCertificado", ReplyAction="http://tempuri.org/IService/DespliegaSolicitudSeriesCertificadoResponse")]
        string DespliegaSolicitudSeriesCertificado(string IDSolicitud);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/DespliegaSolicitudSeriesCertificado", ReplyAction="http://tempuri.org/IService/DespliegaSolicitudSeriesCertificadoResponse")]
        System.Threading.Tasks.Task<string> DespliegaSolicitudSeriesCertificadoAsync(string IDSolicitud);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/DespliegaDatosSolicitud", ReplyAction="http://tempuri.org/IService/DespliegaDatosSolicitudResponse")]
        string DespliegaDatosSolicitud(string IDSolicitud);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/DespliegaDatosSolicitud", ReplyAction="http://tempuri.org/IService/DespliegaDatosSolicitudResponse")]
        System.Threading.Tasks.Task<string> DespliegaDatosSolicitudAsync(string IDSolicitud);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/RecibirLoteCertificadosPorUsuario", ReplyAction="http://tempuri.org/IService/RecibirLoteCertificadosPorUsuarioResponse")]
        string RecibirLoteCertificadosPorUsuario(string UsuarioRec, string IDPerfil, string IDLote);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/RecibirLoteCertificadosPorUsuario", ReplyAction="http://tempuri.org/IService/RecibirLoteCertificadosPorUsuarioResponse")]
        System.Threading.Tasks.Task<string> RecibirLoteCertificadosPorUsuarioAsync(string UsuarioRec, string IDPerfil, string IDLote);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/ValidarCertificadoLote", ReplyAction="http://tempuri.org/IService/ValidarCertificadoLoteResponse")]
        bool ValidarCertificadoLote(string Usuario, string UsuarioRec, string IDPerfil, string IDLote, string Certificado);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/ValidarCertificadoLote", ReplyAction="http://tempuri.org/IService/ValidarCertificadoLoteResponse")]
        System.Threading.Tasks.Task<bool> ValidarCertificadoLoteAsync(string Usuario, string UsuarioRec, string IDPerfil, string IDLote, string Certificado);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/ValidarSalidaCertificado", ReplyAction="http://tempuri.org/IService/ValidarSalidaCertificadoResponse")]
        string ValidarSalidaCertificado(string json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/ValidarSalidaCertificado", ReplyAction="http://tempuri.org/IService/ValidarSalidaCertificadoResponse")]
        System.Threading.Tasks.Task<string> ValidarSalidaCertificadoAsync(string json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/DespliegaDatosCertificadoSalida", ReplyAction="http://tempuri.org/IService/DespliegaDatosCertificadoSalidaResponse")]
        string DespliegaDatosCertificadoSalida(string Certificado);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/DespliegaDatosCertificadoSalida", ReplyAction="http://tempuri.org/IService/DespliegaDatosCertificadoSalidaResponse")]
        System.Threading.Tasks.Task<string> DespliegaDatosCertificadoSalidaAsync(string Certificado);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/DespliegaProductosCorte", ReplyAction="http://tempuri.org/IService/DespliegaProductosCorteResponse")]
        string DespliegaProductosCorte(string json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/DespliegaProductosCorte", ReplyAction="http://tempuri.org/IService/DespliegaProductosCorteResponse")]
        System.Threading.Tasks.Task<string> DespliegaProductosCorteAsync(string json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/DespliegaConsultaProductosCorte", ReplyAction="http://tempuri.org/IService/DespliegaConsultaProductosCorteResponse")]
        string DespliegaConsultaProductosCorte(string json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/DespliegaConsultaProductosCorte", ReplyAction="http://tempuri.org/IService/DespliegaConsultaProductosCorteResponse")]
        System.Threading.Tasks.Task<string> DespliegaConsultaProductosCorteAsync(string json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/DespliegaConsultaCortes", ReplyAction="http://tempuri.org/IService/DespliegaConsultaCortesResponse")]
        string DespliegaConsultaCortes(string json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/DespliegaConsultaCortes", ReplyAction="http://tempuri.org/IService/DespliegaConsultaCortesResponse")]
        System.Threading.Tasks.Task<string> DespliegaConsultaCortesAsync(string json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/PedidosCertificados", ReplyAction="http://tempuri.org/IService/PedidosCertificadosResponse")]
        string PedidosCertificados(string json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/PedidosCertificados", ReplyAction="http://tempuri.org/IService/PedidosCertificadosResponse")]
        System.Threading.Tasks.Task<string> PedidosCertificadosAsync(string json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/CertificadosVendidosPorProducto", ReplyAction="http://tempuri.org/IService/CertificadosVendidosPorProductoResponse")]
        string CertificadosVendidosPorProducto(string json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/CertificadosVendidosPorProducto", ReplyAction="http://tempuri.org/IService/CertificadosVendidosPorProductoResponse")]
        System.Threading.Tasks.Task<string> CertificadosVendidosPorProductoAsync(string json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/CertificadosProductosRecientes", ReplyAction="http://tempuri.org/IService/CertificadosProductosRecientesResponse")]
        string CertificadosProductosRecientes(string json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/CertificadosProductosRecientes", ReplyAction="http://tempuri.org/IService/CertificadosProductosRecientesResponse")]
        System.Threading.Tasks.Task<string> CertificadosProductosRecientesAsync(string json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/AplicarCorteCertificadosProducto", ReplyAction="http://tempuri.org/IService/AplicarCorteCertificadosProductoResponse")]
        string AplicarCorteCertificadosProducto(string json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/AplicarCorteCertificadosProducto", ReplyAction="http://tempuri.org/IService/AplicarCorteCertificadosProductoResponse")]
        System.Threading.Tasks.Task<string> AplicarCorteCertificadosProductoAsync(string json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GeneraCertificados", ReplyAction="http://tempuri.org/IService/GeneraCertificadosResponse")]
        string GeneraCertificados(int iNumCertificados, string IDFabricante, string IDUsuario, string IDTipo, string IDEsquema, string IDProducto, string Estatus, string Version);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GeneraCertificados", ReplyAction="http://tempuri.org/IService/GeneraCertificadosResponse")]
        System.Threading.Tasks.Task<string> GeneraCertificadosAsync(int iNumCertificados, string IDFabricante, string IDUsuario, string IDTipo, string IDEsquema, string IDProducto, string Estatus, string Version);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/AsignarCertificados", ReplyAction="http://tempuri.org/IService/AsignarCertificadosResponse")]
        string AsignarCertificados(string json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/AsignarCertificados", ReplyAction="http://tempuri.org/IService/AsignarCertificadosResponse")]
        System.Threading.Tasks.Task<string> AsignarCertificadosAsync(string json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/CancelarCertificado", ReplyAction="http://tempuri.org/IService/CancelarCertificadoResponse")]
        string CancelarCertificado(string Usuario, string UsuarioMayorista, string Certificado);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/CancelarCertificado", ReplyAction="http://tempuri.org/IService/CancelarCertificadoResponse")]
        System.Threading.Tasks.Task<string> CancelarCertificadoAsync(string Usuario, string UsuarioMayorista, string Certificado);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/Ventas", ReplyAction="http://tempuri.org/IService/VentasResponse")]
        string Ventas(string json, int Cantidad);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/Ventas", ReplyAction="http://tempuri.org/IService/VentasResponse")]
        System.Threading.Tasks.Task<string> VentasAsync(string json, int Cantidad);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/CantidadCertificados", ReplyAction="http://tempuri.org/IService/CantidadCertificadosResponse")]
        string CantidadCertificados(string Usuario);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/CantidadCertificados", ReplyAction="http://tempuri.org/IService/CantidadCertificadosResponse")]
        System.Threading.Tasks.Task<string> CantidadCertificadosAsync(string Usuario);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/CancelarVenta", ReplyAction="http://tempuri.org/IService/CancelarVentaResponse")]
        string CancelarVenta(string Usuario, string Certificado, string Folio);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/CancelarVenta", ReplyAction="http://tempuri.org/IService/CancelarVentaResponse")]
        System.Threading.Tasks.Task<string> CancelarVentaAsync(string Usuario, string Certificado, string Folio);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/DespliegaCertificadosTrazabilidadPorUsuario", ReplyAction="http://tempuri.org/IService/DespliegaCertificadosTrazabilidadPorUsuarioResponse")]
        string DespliegaCertificadosTrazabilidadPorUsuario(string Certificado, string IDMayorista);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/DespliegaCertificadosTrazabilidadPorUsuario", ReplyAction="http://tempuri.org/IService/DespliegaCertificadosTrazabilidadPorUsuarioResponse")]
        System.Threading.Tasks.Task<string> DespliegaCertificadosTrazabilidadPorUsuarioAsync(string Certificado, string IDMayorista);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/DespliegaLicenciasReactivaciones", ReplyAction="http://tempuri.org/IService/DespliegaLicenciasReactivacionesResponse")]
        string DespliegaLicenciasReactivaciones(string Certificado, string IDUsuario);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/DespliegaLicenciasReactivaciones", ReplyAction="http://tempuri.org/IService/DespliegaLicenciasReactivacionesResponse")]
        System.Threading.Tasks.Task<string> DespliegaLicenciasReactivacionesAsync(string Certificado, string IDUsuario);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/FoliosCertificados", ReplyAction="http://tempuri.org/IService/FoliosCertificadosResponse")]
        string FoliosCertificados(string Usuario);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/FoliosCertificados", ReplyAction="http://tempuri.org/IService/FoliosCertificadosResponse")]
        System.Threading.Tasks.Task<string> FoliosCertificadosAsync(string Usuario);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/ValidarReferencia", ReplyAction="http://tempuri.org/IService/ValidarReferenciaResponse")]
        string ValidarReferencia(string json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/ValidarReferencia", ReplyAction="http://tempuri.org/IService/ValidarReferenciaResponse")]
        System.Threading.Tasks.Task<string> ValidarReferenciaAsync(string json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/ValidaLicencia", ReplyAction="http://tempuri.org/IService/ValidaLicenciaResponse")]
        string ValidaLicencia(string json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/ValidaLicencia", ReplyAction="http://tempuri.org/IService/ValidaLicenciaResponse")]
        System.Threading.Tasks.Task<string> ValidaLicenciaAsync(string json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/ActualizarIDEmpresa", ReplyAction="http://tempuri.org/IService/ActualizarIDEmpresaResponse")]
        string ActualizarIDEmpresa(string json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/ActualizarIDEmpresa", ReplyAction="http://tempuri.org/IService/ActualizarIDEmpresaResponse")]
        System.Threading.Tasks.Task<string> ActualizarIDEmpresaAsync(string json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/ReactivarCertificadoLicencia", ReplyAction="http://tempuri.org/IService/ReactivarCertificadoLicenciaResponse")]
        string ReactivarCertificadoLicencia(string json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/ReactivarCertificadoLicencia", ReplyAction="http://tempuri.org/IService/ReactivarCertificadoLicenciaResponse")]
        System.Threading.Tasks.Task<string> ReactivarCertificadoLicenciaAsync(string json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/BuscarCertificados", ReplyAction="http://tempuri.org/IService/BuscarCertificadosResponse")]
        string BuscarCertificados(string json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/BuscarCertificados", ReplyAction="http://tempuri.org/IService/BuscarCertificadosResponse")]
        System.Threading.Tasks.Task<string> BuscarCertificadosAsync(string json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/BuscarCertificadosParaDescargaEnvioCorreo", ReplyAction="http://tempuri.org/IService/BuscarCertificadosParaDescargaEnvioCorreoResponse")]
        string BuscarCertificadosParaDescargaEnvioCorreo(string json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/BuscarCertificadosParaDescargaEnvioCorreo", ReplyAction="http://tempuri.org/IService/BuscarCertificadosParaDescargaEnvioCorreoResponse")]
        System.Threading.Tasks.Task<string> BuscarCertificadosParaDescargaEnvioCorreoAsync(string json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/BuscarCertificadosCanje", ReplyAction="http://tempuri.org/IService/BuscarCertificadosCanjeResponse")]
        string BuscarCertificadosCanje(string json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/BuscarCertificadosCanje", ReplyAction="http://tempuri.org/IService/BuscarCertificadosCanjeResponse")]
        System.Threading.Tasks.Task<string> BuscarCertificadosCanjeAsync(string json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/AgregarCanjeTrazabilidad", ReplyAction="http://tempuri.org/IService/AgregarCanjeTrazabilidadResponse")]
        string AgregarCanjeTrazabilidad(string json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/AgregarCanjeTrazabilidad", ReplyAction="http://tempuri.org/IService/AgregarCanjeTrazabilidadResponse")]
        System.Threading.Tasks.Task<string> AgregarCanjeTrazabilidadAsync(string json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/SendAjax", ReplyAction="http://tempuri.org/IService/SendAjaxResponse")]
        string SendAjax(string json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/SendAjax", ReplyAction="http://tempuri.org/IService/SendAjaxResponse")]
        System.Threading.Tasks.Task<string> SendAjaxAsync(string json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/DespliegaTiposModulos", ReplyAction="http://tempuri.org/IService/DespliegaTiposModulosResponse")]
        string DespliegaTiposModulos();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/DespliegaTiposModulos", ReplyAction="http://tempuri.org/IService/DespliegaTiposModulosResponse")]
        System.Threading.Tasks.Task<string> DespliegaTiposModulosAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/DespliegaModulosCertificado", ReplyAction="http://tempuri.org/IService/DespliegaModulosCertificadoResponse")]
        string DespliegaModulosCertificado(string json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/DespliegaModulosCertificado", ReplyAction="http://tempuri.org/IService/DespliegaModulosCertificadoResponse")]
        System.Threading.Tasks.Task<string> DespliegaModulosCertificadoAsync(string json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GeneraActivacionModulo", ReplyAction="http://tempuri.org/IService/GeneraActivacionModuloResponse")]
        string GeneraActivacionModulo(string json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GeneraActivacionModulo", ReplyAction="http://tempuri.org/IService/GeneraActivacionModuloResponse")]
        System.Threading.Tasks.Task<string> GeneraActivacionModuloAsync(string json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/ActualizaEstatusModuloSerialCertificado", ReplyAction="http://tempuri.org/IService/ActualizaEstatusModuloSerialCertificadoResponse")]
        string ActualizaEstatusModuloSerialCertificado(string json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/ActualizaEstatusModuloSerialCertificado", ReplyAction="http://tempuri.org/IService/ActualizaEstatusModuloSerialCertificadoResponse")]
        System.Threading.Tasks.Task<string> ActualizaEstatusModuloSerialCertificadoAsync(string json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/EliminaSerialModulo", ReplyAction="http://tempuri.org/IService/EliminaSerialModuloResponse")]
        string EliminaSerialModulo(string json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/EliminaSerialModulo", ReplyAction="http://tempuri.org/IService/EliminaSerialModuloResponse")]
        System.Threading.Tasks.Task<string> EliminaSerialModuloAsync(string json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/ValidaSerial", ReplyAction="http://tempuri.org/IService/ValidaSerialResponse")]
        string ValidaSerial(string json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/ValidaSerial", ReplyAction="http://tempuri.org/IService/ValidaSerialResponse")]
        System.Threading.Tasks.Task<string> ValidaSerialAsync(string json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/ValidaSerialRecepcionEnAlmacen", ReplyAction="http://tempuri.org/IService/ValidaSerialRecepcionEnAlmacenResponse")]
        string ValidaSerialRecepcionEnAlmacen(string json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/ValidaSerialRecepcionEnAlmacen", ReplyAction="http://tempuri.org/IService/ValidaSerialRecepcionEnAlmacenResponse")]
        System.Threading.Tasks.Task<string> ValidaSerialRecepcionEnAlmacenAsync(string json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/ValidaSerialEstatusRecepcionEnAlmacen", ReplyAction="http://tempuri.org/IService/ValidaSerialEstatusRecepcionEnAlmacenResponse")]
        string ValidaSerialEstatusRecepcionEnAlmacen(string json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/ValidaSerialEstatusRecepcionEnAlmacen", ReplyAction="http://tempuri.org/IService/ValidaSerialEstatusRecepcionEnAlmacenResponse")]
        System.Threading.Tasks.Task<string> ValidaSerialEstatusRecepcionEnAlmacenAsync(string json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/AplicaEsquemaActivaCertificado", ReplyAction="http://tempuri.org/IService/AplicaEsquemaActivaCertificadoResponse")]
        string AplicaEsquemaActivaCertificado(string json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/AplicaEsquemaActivaCertificado", ReplyAction="http://tempuri.org/IService/AplicaEsquemaActivaCertificadoResponse")]
        System.Threading.Tasks.Task<string> AplicaEsquemaActivaCertificadoAsync(string json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/DespliegaTrazabilidadCertificadosEsquema", ReplyAction="http://tempuri.org/IService/DespliegaTrazabilidadCertificadosEsquemaResponse")]
        string DespliegaTrazabilidadCertificadosEsquema(string json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/DespliegaTrazabilidadCertificadosEsquema", ReplyAction="http://tempuri.org/IService/DespliegaTrazabilidadCertificadosEsquemaResponse")]
        System.Threading.Tasks.Task<string> DespliegaTrazabilidadCertificadosEsquemaAsync(string json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/CambiaEsquemaCertificados", ReplyAction="http://tempuri.org/IService/CambiaEsquemaCertificadosResponse")]
        string CambiaEsquemaCertificados(string json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/CambiaEsquemaCertificados", ReplyAction="http://tempuri.org/IService/CambiaEsquemaCertificadosResponse")]
        System.Threading.Tasks.Task<string> CambiaEsquemaCertificadosAsync(string json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/DescontarSaldoTickets", ReplyAction="http://tempuri.org/IService/DescontarSaldoTicketsResponse")]
        string DescontarSaldoTickets(string json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/DescontarSaldoTickets", ReplyAction="http://tempuri.org/IService/DescontarSaldoTicketsResponse")]
        System.Threading.Tasks.Task<string> DescontarSaldoTicketsAsync(string json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/ConsultarEsquema", ReplyAction="http://tempuri.org/IService/ConsultarEsquemaResponse")]
        string ConsultarEsquema(string json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/ConsultarEsquema", ReplyAction="http://tempuri.org/IService/ConsultarEsquemaResponse")]
        System.Threading.Tasks.Task<string> ConsultarEsquemaAsync(string json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/TransferirTickets", ReplyAction="http://tempuri.org/IService/TransferirTicketsResponse")]
        string TransferirTickets(string json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/TransferirTickets", ReplyAction="http://tempuri.org/IService/TransferirTicketsResponse")]
        System.Threading.Tasks.Task<string> TransferirTicketsAsync(string json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/CancelarEsquema", ReplyAction="http://tempuri.org/IService/CancelarEsquemaResponse")]
        string CancelarEsquema(string json);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/CancelarEsquema", ReplyAction="http://tempuri.org/IService/CancelarEsquemaResponse")]
        System.Threading.Tasks.Task<string> CancelarEsquemaAsync(string json);
    }
}

#pragma warning restore 1591
