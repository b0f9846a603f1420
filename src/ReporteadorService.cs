/*
 * A Windows service that builds per-cashier cash-cut figures from a local Firebird point-of-sale
 * database and uploads them to a remote MySQL database. OnStart reads the PC name and the SIDER
 * setting (remote server, user, password and database) from the local CONFIG table, then enables a
 * one-shot timer. Each tick reads a flag for this PC from SIDER.NEGOCIO. When the flag is "1", it
 * deletes this PC's remote CORTE rows and inserts one new row for each distinct user who has
 * SALIDAS rows on the cut date. The figures live in shared fields that are reset for each tick and
 * each cashier, and every outcome and error is written to a daily log file.
 */
using FirebirdSql.Data.FirebirdClient;
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using System.Timers;
using MySql.Data.MySqlClient;

namespace cortePrueba
{
    public partial class ReporteadorService : ServiceBase
    {
        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread. AutoReset is off, so each
        /// tick fires once and OnElapsedTime starts the timer again when it ends: ticks never
        /// overlap.
        /// </summary>
        Timer timer = new Timer();
        /// <summary>
        /// Totals for the cashier being processed. The loop overwrites them for each cashier, and
        /// the insert reads them back.
        /// </summary>
        double cant_inicial, entrada, salida, abono, devs, ventasTotales, ventasCredito, utilidad, totalCaja;
        /// <summary>
        /// cajeros holds the user names for the cut date and is sized from the count query.
        /// siderDatos holds the ';'-separated parts of the SIDER setting.
        /// </summary>
        string[] cajeros, siderDatos;
        /// <summary>
        /// pc and the four remote settings are set once in OnStart and read on every tick. rutaDB
        /// is rebuilt on each tick as well.
        /// </summary>
        string rutaDB, pc, siderConfig, ipDB, usuarioDB, passwordBD, baseBD;
        /// <summary>
        /// cajerosN is the distinct-user count for the cut date. i is the index into cajeros and
        /// must start at 0 on each tick.
        /// </summary>
        int cajerosN, i;

        /// <summary>
        /// InitializeComponent sets the service name and enables pause/continue and shutdown
        /// notifications.
        /// </summary>
        public ReporteadorService()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Loads pc and the remote connection settings before the timer is enabled. Any exception
        /// here leaves OnStart before the timer is enabled, so no tick ever runs.
        /// </summary>
        protected override void OnStart(string[] args)
        {
            // The first path is used when the database file exists there. Otherwise the (x86) path
            // is used without being checked.
            if (File.Exists("C:/Program Files/Obrarex - Punto Venta/tsv.fdb"))
            {
                rutaDB = "User=SYSDBA;" + "Password=masterkey;" + "Database=C:/Program Files/Obrarex - Punto Venta/tsv.fdb;" + "DataSource=localhost;" + "Port=3050;" + "Dialect=3;" + "Charset=NONE;" + "Role=;" + "Connection lifetime=15;" + "Pooling=true;" + "MinPoolSize=0;" + "MaxPoolSize=50;" + "Packet Size=8192;" + "ServerType = 0; ";
            }
            else
            {
                rutaDB = "User=SYSDBA;" + "Password=masterkey;" + "Database=C:/Program Files (x86)/Obrarex - Punto Venta/tsv.fdb;" + "DataSource=localhost;" + "Port=3050;" + "Dialect=3;" + "Charset=NONE;" + "Role=;" + "Connection lifetime=15;" + "Pooling=true;" + "MinPoolSize=0;" + "MaxPoolSize=50;" + "Packet Size=8192;" + "ServerType = 0; ";
            }
            // One connection serves both CONFIG reads and is closed at the end of OnStart.
            FbConnection RutaDatos = new FbConnection(rutaDB);
            RutaDatos.Open();
            string SELECTpc = ("SELECT PC FROM CONFIG;");
            FbCommand GetpcQuery = new FbCommand(SELECTpc, RutaDatos);
            FbDataReader GetpcQueryReader = GetpcQuery.ExecuteReader();
            // If CONFIG has several rows, the last row's PC wins. If it has none, pc stays null.
            while (GetpcQueryReader.Read())
            {
                pc = GetpcQueryReader[0].ToString().Trim();
            }
            string SELECTsider = ("SELECT SIDER FROM CONFIG;");
            FbCommand GetSiderQuery = new FbCommand(SELECTsider, RutaDatos);
            FbDataReader GetSiderQueryReader = GetSiderQuery.ExecuteReader();
            // With no CONFIG row, siderConfig stays null and the Split below throws.
            while (GetSiderQueryReader.Read())
            {
                siderConfig = GetSiderQueryReader[0].ToString();
            }
            // SIDER must hold at least four ';'-separated key=value parts in the order server,
            // user, password, database. From each part, the piece after the first '=' is kept, up
            // to any later '='. Example: "A=host;B=user;C=pw;D=shop" gives ipDB "host", usuarioDB
            // "user", passwordBD "pw" and baseBD "shop". Fewer parts, or a part with no '=',
            // throws IndexOutOfRangeException.
            siderDatos = siderConfig.Split(new Char[] { ';' });
            ipDB = siderDatos[0].Split(new Char[] { '=' })[1];
            usuarioDB = siderDatos[1].Split(new Char[] { '=' })[1];
            passwordBD = siderDatos[2].Split(new Char[] { '=' })[1];
            baseBD = siderDatos[3].Split(new Char[] { '=' })[1];
            // The handler is attached once here; each tick restarts the timer itself when it ends.
            timer.Elapsed += new System.Timers.ElapsedEventHandler(this.OnElapsedTime);
            // The interval is 1000 ms, so the first tick fires one second after the timer is
            // enabled.
            timer.Interval = 1000;
            timer.AutoReset = false;
            timer.Enabled = true;
            RutaDatos.Close();
        }

        protected override void OnStop()
        {
            // Logs the stop time. Stopping does not touch the timer.
            WriteToFile("Service is stopped at " + DateTime.Now);
        }

        /// <summary>
        /// Runs one tick. It checks the remote cut flag for this PC and, when the flag is set,
        /// replaces this PC's remote CORTE rows with freshly computed per-cashier totals. A tick
        /// that sees the flag at "1" repeats the delete and upload, so the same flag value triggers
        /// the work again on every following tick.
        /// </summary>
        private void OnElapsedTime(object source, ElapsedEventArgs e)
        {
            try
            {
                // This connection string comes from the connectionCORT app setting and is read
                // again on every tick. It is separate from the server named in SIDER.
                string connectionCORT = System.Configuration.ConfigurationManager.AppSettings["connectionCORT"];
                // The schema name SIDER is fixed here. The upload tables below take their schema
                // from baseBD instead.
                string selectCORT = ("select CORTE, FECHA_CORTE from SIDER.NEGOCIO where PC = @pc;");
                MySqlConnection conn = new MySqlConnection(connectionCORT);
                MySqlCommand cmd = new MySqlCommand(selectCORT, conn);
                cmd.Parameters.AddWithValue("@pc", pc);
                MySqlDataAdapter adapter = new MySqlDataAdapter();
                adapter.SelectCommand = cmd;
                DataTable dGetPC = new DataTable();
                // Fill opens the closed connection itself and closes it again when done.
                adapter.Fill(dGetPC);
                conn.Close();
                // Only the first returned row is checked. If no row matches pc, Rows[0] throws,
                // the outer catch logs "Error de MYSQL", and the timer restarts. Any value other
                // than "1" ends the tick without work.
                if (dGetPC.Rows[0]["CORTE"].ToString() == "1")
                {
                    try
                    {
                        // Built from the SIDER parts, with the port fixed at 3306.
                        string connectionDEL = "datasource=" + ipDB + ";port=3306;username=" + usuarioDB + ";password=" + passwordBD;
                        // baseBD is spliced in as the schema name, while pc is bound as a
                        // parameter. Every row for this PC is removed, whatever its date, so the
                        // inserts below replace rather than add. A failure here is only logged,
                        // and the inserts still run.
                        string queryDEL = ("DELETE from " + baseBD + ".CORTE where PC = @pc;");
                        using MySqlConnection connDEL = new MySqlConnection(connectionDEL);
                        MySqlCommand cmdDEL = new MySqlCommand(queryDEL, connDEL);
                        cmdDEL.Parameters.AddWithValue("@pc", pc);
                        connDEL.Open();
                        // Runs the DELETE through ExecuteReader. Closing the connection ends the
                        // reader.
                        cmdDEL.ExecuteReader();
                        connDEL.Close();
                    }
                    catch (Exception ex)
                    {
                        WriteToFile("Borrar registros nube: " + ex.ToString());
                    }
                    // The totals are also reset for each cashier inside the loop. i must be 0
                    // because it indexes cajeros from the first element.
                    i = 0;
                    cant_inicial = 0;
                    entrada = 0;
                    salida = 0;
                    abono = 0;
                    devs = 0;
                    ventasTotales = 0;
                    ventasCredito = 0;
                    utilidad = 0;
                    totalCaja = 0;
                    cajeros = null;

                    // The first ten characters of FECHA_CORTE are taken as dd/MM/yyyy and split on
                    // '/'. Text in another layout throws here, and the outer catch logs it as
                    // "Error de MYSQL".
                    string[] dIni = dGetPC.Rows[0]["FECHA_CORTE"].ToString().Substring(0, 10).Split(new Char[] { '/' });
                    // The parts are read as day, month, year. A non-numeric part or an impossible
                    // date throws, and the outer catch logs it.
                    DateTime dateIni = new DateTime(Int32.Parse(dIni[2]), Int32.Parse(dIni[1]), Int32.Parse(dIni[0]));
                    // fechabase is compared as a literal against the Firebird FECHA and DEVOLUCION
                    // columns. The '/' in the format is replaced by the current culture's date
                    // separator. fechasubida is the yyyy-MM-dd text sent to the remote FECHA
                    // column.
                    string fechabase = dateIni.ToString("MM/dd/yyyy");
                    string fechasubida = dateIni.ToString("yyyy-MM-dd");
                    // With AutoReset off the timer is already stopped here, so no further tick
                    // fires during the local reads and uploads. It is started again at the end of
                    // the handler.
                    timer.Stop();
                    try
                    {
                        // Picks the path by the same rule as OnStart, so a database moved after
                        // start is still found.
                        if (File.Exists("C:/Program Files/Obrarex - Punto Venta/tsv.fdb"))
                        {
                            rutaDB = "User=SYSDBA;" + "Password=masterkey;" + "Database=C:/Program Files/Obrarex - Punto Venta/tsv.fdb;" + "DataSource=localhost;" + "Port=3050;" + "Dialect=3;" + "Charset=NONE;" + "Role=;" + "Connection lifetime=15;" + "Pooling=true;" + "MinPoolSize=0;" + "MaxPoolSize=50;" + "Packet Size=8192;" + "ServerType = 0; ";
                        }
                        else
                        {
                            rutaDB = "User=SYSDBA;" + "Password=masterkey;" + "Database=C:/Program Files (x86)/Obrarex - Punto Venta/tsv.fdb;" + "DataSource=localhost;" + "Port=3050;" + "Dialect=3;" + "Charset=NONE;" + "Role=;" + "Connection lifetime=15;" + "Pooling=true;" + "MinPoolSize=0;" + "MaxPoolSize=50;" + "Packet Size=8192;" + "ServerType = 0; ";
                        }
                        using FbConnection RutaDatos = new FbConnection(rutaDB);
                        RutaDatos.Open();
                        // This count sizes cajeros. The date is written into the SQL text, while
                        // each cashier value below is bound as a parameter.
                        string SELECTcCajeros = ("SELECT COUNT(DISTINCT(USUARIO)) FROM SALIDAS WHERE FECHA = '" + fechabase + "';");
                        FbCommand cCajerosQuery = new FbCommand(SELECTcCajeros, RutaDatos);
                        FbDataReader cCajerosQueryReader = cCajerosQuery.ExecuteReader();
                        while (cCajerosQueryReader.Read())
                        {
                            // COUNT yields a single row, so the loop assigns once.
                            cajerosN = Int32.Parse(cCajerosQueryReader[0].ToString());
                        }
                        WriteToFile("No. Cajeros " + cajerosN);

                        string SELECTCajeros = ("SELECT DISTINCT(USUARIO) FROM SALIDAS WHERE FECHA = '" + fechabase + "';");
                        FbCommand CajerosQuery = new FbCommand(SELECTCajeros, RutaDatos);
                        FbDataReader CajerosQueryReader = CajerosQuery.ExecuteReader();
                        // If this query returns more users than the count (for example, after rows
                        // are added in between), cajeros[i] throws. The Firebird catch then logs
                        // it and skips the remaining cashiers. A count of 0 gives an empty array,
                        // and the loop does not run.
                        cajeros = new string[cajerosN];
                        while (CajerosQueryReader.Read())
                        {
                            WriteToFile("i: " + i.ToString());
                            cajeros[i] = CajerosQueryReader[0].ToString();
                            WriteToFile("Cajeros[" + i + "]: " + cajeros[i]);
                            // Clears the totals so that no cashier inherits the previous cashier's
                            // values when a query returns no row.
                            cant_inicial = entrada = salida = abono = devs = ventasTotales = ventasCredito = utilidad = totalCaja = 0;

                            // Each sum query filters by the cut date and this cashier. SUM over no
                            // matching rows returns NULL, which the branch below turns into 0.
                            string SELECTCINIC = ("SELECT SUM(CANTIDAD) FROM CANT_INICIAL WHERE FECHA = '" + fechabase + "' AND CAJERO = @cajero;");
                            WriteToFile(SELECTCINIC);
                            FbCommand cantInicQuery = new FbCommand(SELECTCINIC, RutaDatos);
                            cantInicQuery.Parameters.AddWithValue("@cajero", cajeros[i]);
                            FbDataReader cantInicQueryReader = cantInicQuery.ExecuteReader();
                            while (cantInicQueryReader.Read())
                            {
                                // Non-null sums are parsed from their text with Double.Parse under
                                // the current culture.
                                if (!cantInicQueryReader.IsDBNull(0))
                                {
                                    cant_inicial = Double.Parse(cantInicQueryReader[0].ToString());
                                }
                                else
                                {
                                    cant_inicial = 0;
                                }
                            }
                            WriteToFile("Cant_Inicial[" + i + "]: " + cant_inicial.ToString());

                            // Cash entries are RETIROS rows whose TIPO is 'Entrada efectivo'.
                            string SELECTEntr = ("SELECT SUM(MONTO) AS TOTAL FROM RETIROS WHERE TIPO = 'Entrada efectivo' AND FECHA = '" + fechabase + "' AND CAJERO = @cajero;");
                            FbCommand entrQuery = new FbCommand(SELECTEntr, RutaDatos);
                            entrQuery.Parameters.AddWithValue("@cajero", cajeros[i]);
                            FbDataReader entrQueryReader = entrQuery.ExecuteReader();
                            while (entrQueryReader.Read())
                            {
                                if (!entrQueryReader.IsDBNull(0))
                                {
                                    entrada = Double.Parse(entrQueryReader[0].ToString());
                                }
                                else
                                {
                                    entrada = 0;
                                }
                            }
                            WriteToFile("Entrada[" + i + "]: " + entrada.ToString());

                            // Cash withdrawals are RETIROS rows whose TIPO is 'Salida efectivo'.
                            string SELECTSal = ("SELECT SUM(MONTO) AS TOTAL FROM RETIROS WHERE TIPO = 'Salida efectivo' AND FECHA = '" + fechabase + "' AND CAJERO = @cajero;");
                            FbCommand salQuery = new FbCommand(SELECTSal, RutaDatos);
                            salQuery.Parameters.AddWithValue("@cajero", cajeros[i]);
                            FbDataReader salQueryReader = salQuery.ExecuteReader();
                            while (salQueryReader.Read())
                            {
                                if (!salQueryReader.IsDBNull(0))
                                {
                                    salida = Double.Parse(salQueryReader[0].ToString());
                                }
                                else
                                {
                                    salida = 0;
                                }
                            }
                            WriteToFile("Salida[" + i + "]: " + salida.ToString());

                            // Client payments are all MOVCLIENTES rows for the date and cashier,
                            // of any type.
                            string SELECTAbCli = ("SELECT SUM(MONTO) AS TOTAL FROM MOVCLIENTES WHERE FECHA = '" + fechabase + "' AND CAJERO = @cajero;");
                            FbCommand abCliQuery = new FbCommand(SELECTAbCli, RutaDatos);
                            abCliQuery.Parameters.AddWithValue("@cajero", cajeros[i]);
                            FbDataReader abCliQueryReader = abCliQuery.ExecuteReader();
                            // Logs whether the payment query returned any row.
                            WriteToFile("Monto reader " + abCliQueryReader.HasRows.ToString());
                            while (abCliQueryReader.Read())
                            {
                                if (!abCliQueryReader.IsDBNull(0))
                                {
                                    abono = Double.Parse(abCliQueryReader[0].ToString());
                                }
                                else
                                {
                                    abono = 0;
                                }
                            }
                            WriteToFile("Abono[" + i + "]: " + abono.ToString());

                            // Returns are matched on the DEVOLUCION column, not FECHA. devs is
                            // uploaded but does not enter totalCaja.
                            string SELECTDevs = ("SELECT SUM(TOTAL) AS TOTAL FROM SALIDAS WHERE DEVOLUCION = '" + fechabase + "' AND USUARIO = @cajero;");
                            FbCommand devsQuery = new FbCommand(SELECTDevs, RutaDatos);
                            devsQuery.Parameters.AddWithValue("@cajero", cajeros[i]);
                            FbDataReader devsQueryReader = devsQuery.ExecuteReader();
                            while (devsQueryReader.Read())
                            {
                                if (!devsQueryReader.IsDBNull(0))
                                {
                                    devs = Double.Parse(devsQueryReader[0].ToString());
                                }
                                else
                                {
                                    devs = 0;
                                }
                            }
                            WriteToFile("Devoluciones[" + i + "]: " + devs.ToString());

                            // Excludes TVENTA 'Devolucion' but includes credit sales, which the
                            // totalCaja formula subtracts back out.
                            string SELECTVentasTot = ("SELECT SUM(TOTAL) AS TOTAL FROM SALIDAS WHERE FECHA = '" + fechabase + "' AND TVENTA <> 'Devolucion' AND USUARIO = @cajero;");
                            FbCommand ventasTotQuery = new FbCommand(SELECTVentasTot, RutaDatos);
                            ventasTotQuery.Parameters.AddWithValue("@cajero", cajeros[i]);
                            FbDataReader ventasTotQueryReader = ventasTotQuery.ExecuteReader();
                            while (ventasTotQueryReader.Read())
                            {
                                if (!ventasTotQueryReader.IsDBNull(0))
                                {
                                    ventasTotales = Double.Parse(ventasTotQueryReader[0].ToString());
                                }
                                else
                                {
                                    ventasTotales = 0;
                                }
                            }
                            WriteToFile("VentasTotales[" + i + "]: " + ventasTotales.ToString());

                            // Credit sales are counted in ventasTotales, so they are taken off the
                            // cash total.
                            string SELECTVentasCred = ("SELECT SUM(TOTAL) AS TOTAL FROM SALIDAS WHERE FECHA = '" + fechabase + "' AND TVENTA = 'Credito' AND USUARIO = @cajero;");
                            FbCommand ventasCredQuery = new FbCommand(SELECTVentasCred, RutaDatos);
                            ventasCredQuery.Parameters.AddWithValue("@cajero", cajeros[i]);
                            FbDataReader ventasCredQueryReader = ventasCredQuery.ExecuteReader();
                            while (ventasCredQueryReader.Read())
                            {
                                if (!ventasCredQueryReader.IsDBNull(0))
                                {
                                    ventasCredito = Double.Parse(ventasCredQueryReader[0].ToString());
                                }
                                else
                                {
                                    ventasCredito = 0;
                                }
                            }
                            WriteToFile("VentasCredito[" + i + "]: " + ventasCredito.ToString());

                            // Example: entrada 100, salida 50, cant_inicial 500, abono 200,
                            // ventasTotales 1000 and ventasCredito 300 give 100 - 50 + 500 + 200 +
                            // 1000 - 300 = 1450.
                            totalCaja = entrada - salida + cant_inicial + abono + ventasTotales - ventasCredito;
                            WriteToFile("TotalCaja: " + totalCaja.ToString());

                            // Profit per sale line is CANTIDAD*(PRECIO-COSTO), summed over
                            // non-return sales for this cashier.
                            string SELECTUtilidad = ("SELECT SUM(CANTIDAD*PRECIO-CANTIDAD*COSTO) AS TOTAL FROM SALIDAS WHERE FECHA = '" + fechabase + "' AND TVENTA <> 'Devolucion' AND USUARIO = @cajero;");
                            FbCommand utilidadQuery = new FbCommand(SELECTUtilidad, RutaDatos);
                            utilidadQuery.Parameters.AddWithValue("@cajero", cajeros[i]);
                            FbDataReader utilidadQueryReader = utilidadQuery.ExecuteReader();
                            while (utilidadQueryReader.Read())
                            {
                                if (!utilidadQueryReader.IsDBNull(0))
                                {
                                    utilidad = Double.Parse(utilidadQueryReader[0].ToString());
                                }
                                else
                                {
                                    utilidad = 0;
                                }
                            }
                            WriteToFile("Utilidad[" + i + "]: " + utilidad.ToString());
                            
                            try
                            {
                                // A new remote connection is opened for each cashier.
                                string connection = "datasource=" + ipDB + ";port=3306;username=" + usuarioDB + ";password=" + passwordBD;
                                // PAGO_PROVS is always sent as the literal '0'. The numeric values
                                // are bound as text produced by double.ToString under the current
                                // culture.
                                string query = ("INSERT INTO " + baseBD + ".CORTE(PC, FECHA, USUARIO, CANT_INICIAL, ENTRADA_EFECT, SALIDA_EFECT, ABONO_CLIE, DEVOL, PAGO_PROVS, TOTAL_CAJA, UTILIDAD) VALUES(@pc, @fecha, @usuario, @cantInicial, @entrada, @salida, @abono, @devs, '0', @totalCaja, @utilidad);");
                                using MySqlConnection connSUB = new MySqlConnection(connection);
                                MySqlCommand cmdSUB = new MySqlCommand(query, connSUB);
                                cmdSUB.Parameters.AddWithValue("@pc", pc.Trim());
                                cmdSUB.Parameters.AddWithValue("@fecha", fechasubida);
                                cmdSUB.Parameters.AddWithValue("@usuario", cajeros[i]);
                                cmdSUB.Parameters.AddWithValue("@cantInicial", cant_inicial.ToString());
                                cmdSUB.Parameters.AddWithValue("@entrada", entrada.ToString());
                                cmdSUB.Parameters.AddWithValue("@salida", salida.ToString());
                                cmdSUB.Parameters.AddWithValue("@abono", abono.ToString());
                                cmdSUB.Parameters.AddWithValue("@devs", devs.ToString());
                                cmdSUB.Parameters.AddWithValue("@totalCaja", totalCaja.ToString());
                                cmdSUB.Parameters.AddWithValue("@utilidad", utilidad.ToString());
                                connSUB.Open();
                                // Runs the INSERT through ExecuteReader. Closing the connection
                                // ends the reader.
                                cmdSUB.ExecuteReader();
                                connSUB.Close();
                                WriteToFile("Subido a las: " + DateTime.Now);
                            }
                            catch (Exception ex)
                            {
                                // A failed insert logs only its message, and the loop goes on to
                                // the next cashier.
                                WriteToFile("Error de subida: " + ex.Message);
                            }
                            // i advances once per reader row, even after a failed insert, so it
                            // stays in step with the next cajeros slot.
                            i++;
                        }
                        RutaDatos.Close();
                    }
                    catch (Exception ex)
                    {
                        // Any exception in the local block, such as a parse or index failure, ends
                        // the cashier loop for this tick and is logged here.
                        WriteToFile("Error de FIREBIRD: " + ex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches failures in the flag read, in the date parsing, and anything else
                // outside the inner catches.
                WriteToFile("Error de MYSQL: " + ex.Message);
            }

            // Reached after success and after logged errors, so the next tick fires one second
            // after this one ends.
            timer.Start();
        }

        /// <summary>
        /// Appends one line to a per-day text file in a Logs folder under the service's base
        /// directory, creating the folder first if needed. The file name is the short date in the
        /// current culture with '/' replaced by '_'. Other separators stay as they are.
        /// </summary>
        public void WriteToFile(string Message)
        {
            string path = AppDomain.CurrentDomain.BaseDirectory + "\\Logs";
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            string filepath = AppDomain.CurrentDomain.BaseDirectory + "\\Logs\\ServiceLog_" + DateTime.Now.Date.ToShortDateString().Replace('/', '_') + ".txt";
            if (!File.Exists(filepath))
            {
                // Create a file to write to.   
                using (StreamWriter sw = File.CreateText(filepath))
                {
                    sw.WriteLine(Message);
                }
            }
            else
            {
                // Adds the message to the existing file for the current day.
                using (StreamWriter sw = File.AppendText(filepath))
                {
                    sw.WriteLine(Message);
                }
            }
        }
    }
}
