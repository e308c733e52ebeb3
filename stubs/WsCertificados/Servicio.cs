// Stand-in del servicio de certificados (WsCertificados), el servidor de licencias del fabricante
// (series, activaciones, licencias). No es el servicio real: solo publica las dos operaciones que
// llama RecepcionOC y SIEMPRE rechaza; ningun ajuste, fecha ni entrada lo hace aceptar.
using System;
using System.ServiceModel;
using System.Threading;

namespace CertificadosStub
{
    [ServiceContract(Name = "IService")]
    public interface IServicioCertificados
    {
        [OperationContract]
        string ValidaSerialRecepcionEnAlmacen(string json);

        [OperationContract]
        string ValidaSerialEstatusRecepcionEnAlmacen(string json);
    }

    public class ServicioCertificados : IServicioCertificados
    {
        const string Rechazo = "{\"Codigo\":\"1\",\"Mensaje\":\"Serial no autorizado por el servicio de certificados (stand-in).\"}";

        public string ValidaSerialRecepcionEnAlmacen(string json)
        {
            return Rechazo;
        }

        public string ValidaSerialEstatusRecepcionEnAlmacen(string json)
        {
            return Rechazo;
        }
    }

    public class Program
    {
        public static void Main()
        {
            ServiceHost host = new ServiceHost(typeof(ServicioCertificados));
            host.Open();
            foreach (var endpoint in host.Description.Endpoints)
            {
                Console.WriteLine("Stand-in de certificados escuchando en " + endpoint.Address);
            }
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
