using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Threading;
using FirebirdSql.Data.FirebirdClient;
using MySql.Data.MySqlClient;

// Las pruebas cambian la fila CONFIG de la caja, que es una sola: corren una tras otra.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace cortePrueba.Tests
{
    /// <summary>
    /// El servicio tal como Program lo arranca, con OnStart y OnStop al alcance de las pruebas.
    /// </summary>
    class ServicioPrueba : ReporteadorService
    {
        public void Iniciar() { OnStart(new string[0]); }
        public void Detener() { OnStop(); }
    }

    /// <summary>
    /// Acceso a la base de la caja (la que crea setup.sh) y a la nube (la de App.config), y al log del servicio.
    /// </summary>
    static class Bases
    {
        const string rutaCaja = "User=SYSDBA;Password=masterkey;Database=/var/lib/firebird/3.0/data/tsv.fdb;DataSource=localhost;Port=3050;Charset=NONE";

        public static object Caja(string sql, params object[] valores)
        {
            using (FbConnection conn = new FbConnection(rutaCaja))
            using (FbCommand cmd = new FbCommand(sql, conn))
            {
                for (int n = 0; n < valores.Length; n++) cmd.Parameters.AddWithValue("@p" + n, valores[n]);
                conn.Open();
                return cmd.ExecuteScalar();
            }
        }

        public static List<object[]> Nube(string sql, params object[] valores)
        {
            List<object[]> filas = new List<object[]>();
            using (MySqlConnection conn = new MySqlConnection(ConfigurationManager.AppSettings["connectionCORT"]))
            using (MySqlCommand cmd = new MySqlCommand(sql, conn))
            {
                for (int n = 0; n < valores.Length; n++) cmd.Parameters.AddWithValue("@p" + n, valores[n]);
                conn.Open();
                using (MySqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        object[] fila = new object[reader.FieldCount];
                        reader.GetValues(fila);
                        filas.Add(fila);
                    }
                }
            }
            return filas;
        }

        /// <summary>
        /// Arranca un servicio que se toma por la PC indicada; la fila CONFIG vuelve a quedar como estaba.
        /// </summary>
        public static ServicioPrueba Iniciar(string pc)
        {
            object anterior = Caja("SELECT PC FROM CONFIG");
            Caja("UPDATE CONFIG SET PC = @p0", pc);
            try
            {
                ServicioPrueba servicio = new ServicioPrueba();
                servicio.Iniciar();
                return servicio;
            }
            finally
            {
                Caja("UPDATE CONFIG SET PC = @p0", anterior);
            }
        }

        /// <summary>
        /// El log del día, en Logs/ junto al ensamblado, leído sin estorbar al servicio que escribe en él.
        /// </summary>
        public static string Log()
        {
            string ruta = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs", "ServiceLog_" + DateTime.Now.Date.ToShortDateString().Replace('/', '_') + ".txt");
            if (!File.Exists(ruta)) return "";
            using (StreamReader sr = new StreamReader(new FileStream(ruta, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                return sr.ReadToEnd();
            }
        }

        public static bool Espera(Func<bool> condicion)
        {
            for (int n = 0; n < 80; n++)
            {
                if (condicion()) return true;
                Thread.Sleep(250);
            }
            return condicion();
        }
    }
}
