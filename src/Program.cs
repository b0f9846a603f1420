using System.ServiceProcess;

namespace cortePrueba
{
    static class Program
    {
        /// <summary>
        /// Punto de entrada principal para la aplicación.
        /// </summary>
        static void Main()
        {
            ServiceBase[] ServicesToRun;
            ServicesToRun = new ServiceBase[]
            {
                new ReporteadorService()
            };
            // Hands control to the service control manager and blocks until every listed service
            // stops.
            ServiceBase.Run(ServicesToRun);
        }
    }
}
