using System;
using System.ServiceModel;
using System.Threading;

/// <summary>
/// Arranque del servicio RecepcionOC: lo publica con la configuracion de App.config
/// y atiende hasta que se detiene el proceso.
/// </summary>
public class Program
{
    public static void Main()
    {
        ServiceHost host = new ServiceHost(typeof(RecepcionOC));
        host.Open();
        foreach (var endpoint in host.Description.Endpoints)
        {
            Console.WriteLine("RecepcionOC escuchando en " + endpoint.Address);
        }
        // Keeps the process alive so the host keeps listening; the host is only released when the
        // process ends.
        Thread.Sleep(Timeout.Infinite);
    }
}
