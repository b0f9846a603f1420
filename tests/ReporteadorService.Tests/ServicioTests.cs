using System;
using System.Configuration.Install;
using System.Linq;
using System.ServiceProcess;
using Xunit;

namespace cortePrueba.Tests
{
    public class ServicioTests
    {
        [Fact]
        public void ElInstaladorRegistraElNombreConElQueCorreElServicio()
        {
            ServiceInstaller instalador = new ProjectInstaller().Installers.OfType<ServiceInstaller>().Single();
            Assert.Equal(new ReporteadorService().ServiceName, instalador.ServiceName);
        }

        [Fact]
        public void ArrancaConLaConfiguracionDeLaCajaYAlDetenerseLoEscribeEnElLog()
        {
            ServicioPrueba servicio = new ServicioPrueba();
            servicio.Iniciar();
            int antes = Bases.Log().Length;
            servicio.Detener();
            Assert.Contains("Service is stopped at ", Bases.Log().Substring(antes));
        }

        [Fact]
        public void NoArrancaSiSiderTieneMenosDeCuatroPartes()
        {
            object sider = Bases.Caja("SELECT SIDER FROM CONFIG");
            Bases.Caja("UPDATE CONFIG SET SIDER = @p0", "server=127.0.0.1;user=reporteador;password=reporteador");
            try
            {
                Assert.Throws<IndexOutOfRangeException>(() => new ServicioPrueba().Iniciar());
            }
            finally
            {
                Bases.Caja("UPDATE CONFIG SET SIDER = @p0", sider);
            }
        }
    }
}
