namespace KNmRepseBD.Tests {
    using System;
    using System.Net;
    using System.Net.Sockets;
    using System.Runtime.InteropServices;
    using System.ServiceModel;
    using KNmRepseWCF;
    using Xunit;
    
    
    /// <summary>
    /// Drives KNmRepse as the desktop client does, against the stand-in server opened in-process.
    /// </summary>
    public class KNmRepseTests : IDisposable {
        readonly int port;
        ServiceHost host;
        // A provider name of this test's own, as the store is shared.
        readonly string provider = Guid.NewGuid().ToString("N");

        public KNmRepseTests() {
            // Port 0 makes the OS choose a free port. The listener is stopped before the host
            // opens so that the host can bind that same port.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            host = KNmRepseWCFService.Open(port);
        }

        public void Dispose() {
            // Abort closes the host at once, without waiting for open sessions to finish.
            host.Abort();
        }

        KNmRepse Connect() {
            KNmRepse repse = new KNmRepse();
            repse.Set_Appserver("localhost", port.ToString());
            return repse;
        }

        /// <summary>
        /// Login asserts the 0 return, so a test using it fails here if the server rejects the
        /// login.
        /// </summary>
        KNmRepse Login() {
            KNmRepse repse = Connect();
            object data;
            string error;
            Assert.Equal(0, repse.ProgramLogin(new object[] { "USR", 7, "A", "H1", "host1" }, out data, out error));
            return repse;
        }

        static string Records(KNmRepse repse, string providerName, out int recsOut) {
            object prms = DBNull.Value, owner = null;
            return (string)repse.AS_GetRecords(providerName, -1, out recsOut, 0, null, ref prms, ref owner);
        }

        void RestartServer() {
            host.Abort();
            // The same port is reused, so existing KNmRepse instances still point at this host
            // after the restart.
            host = KNmRepseWCFService.Open(port);
        }

        [Fact]
        public void ProgramLoginReturnsTheSevenTermsOrTheServersError() {
            KNmRepse repse = Connect();
            object data;
            string error;
            Assert.Equal(0, repse.ProgramLogin(new object[] { "USR", 7, "A", "H1", "host1" }, out data, out error));
            Assert.Equal(new object[] { 7, "USR", 1, true, true, 0, "" }, (object[])data);
            Assert.Equal(1, repse.ProgramLogin(new object[] { "", 7, "A", "H1", "host1" }, out data, out error));
            Assert.Equal("Usuario no valido", error);
        }

        [Fact]
        public void GenericSendsItsItemsAndDBNullAsOneEmptyString() {
            KNmRepse repse = Login();
            object data;
            Assert.Equal(2, repse.Generic(new object[] { "a", "b" }, out data));
            Assert.Equal(new object[] { "a", "b" }, (object[])data);
            // DBNull reaches the server as a one-item array holding "". Generic echoes it back and
            // returns its length, 1.
            Assert.Equal(1, repse.Generic(DBNull.Value, out data));
            Assert.Equal(new object[] { "" }, (object[])data);
        }

        [Fact]
        public void BuscarFechaServidorGivesTheServersTime() {
            Assert.InRange(Login().BuscarFechaServidor(), DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
        }

        [Fact]
        public void SalidasRmtAndEmpresaAreStored() {
            KNmRepse repse = Login();
            int recsOut;
            repse.ActualizarSalidas(provider);
            // SALIDAS is shared with every other test, so the check looks for this test's own
            // entry among all the entries.
            Assert.Contains(provider, Records(repse, "SALIDAS", out recsOut).Split(';'));
            Assert.Equal(2, repse.GenerarRMT(new object[] { provider, "r" }));
            Assert.Contains(provider + ";r", Records(repse, "RMT", out recsOut));
            repse.AsignaEmpresa(new object[] { provider, "e" });
            Assert.Contains(provider + ";e", Records(repse, "EMPRESA", out recsOut));
        }

        [Fact]
        public void BuscarPathProgramaArregloGivesAPathForEachProgram() {
            object data;
            Login().BuscarPathProgramaArreglo(new object[] { "NOM", "CON" }, "-x", "A", "USR", out data);
            Assert.Equal(new object[] { "NOM.exe -x", "CON.exe -x" }, (object[])data);
        }

        [Fact]
        public void EjecutarSQLReturnsTheDataOrTheServersError() {
            KNmRepse repse = Login();
            object data;
            string error;
            Assert.Equal(0, repse.EjecutarSQL(new object[] { "SELECT", "1" }, out data, out error));
            Assert.Equal(new object[] { "SELECT", "1" }, (object[])data);
            Assert.Equal(1, repse.EjecutarSQL(new object[] { "" }, out data, out error));
            Assert.Equal("Sentencia vacia", error);
        }

        [Fact]
        public void DataProviderCallsReachTheProvider() {
            KNmRepse repse = Login();
            object owner = null, prms = null;
            int errors, recsOut;
            Assert.Equal(DBNull.Value, repse.AS_ApplyUpdates(provider, "c1", -1, out errors, ref owner));
            repse.AS_Execute(provider, "c2", ref prms, ref owner);
            // The ApplyUpdates delta and the Execute command are stored in call order, giving
            // "c1;c2" and a count of 2.
            Assert.Equal("c1;c2", Records(repse, provider, out recsOut));
            Assert.Equal(2, recsOut);
            prms = new object[] { "p" };
            // A count of 1 takes only the first record. The Params array {"p"} is sent, and the
            // assertion below expects it to come back as an empty string.
            Assert.Equal("c1", repse.AS_GetRecords(provider, 1, out recsOut, 0, "", ref prms, ref owner));
            Assert.Equal(1, recsOut);
            Assert.Equal("", prms);
            Assert.Contains(provider, ((string)repse.AS_GetProviderNames()).Split(';'));
            // AS_GetParams returns the provider's record count, and row 1 is the second record in
            // its zero-based list.
            Assert.Equal(2, repse.AS_GetParams(provider, ref owner));
            Assert.Equal("c2", repse.AS_RowRequest(provider, 1, 0, ref owner));
            Assert.Equal("d1;d2", repse.AS_DataRequest(provider, new object[] { "d1", "d2" }));
            // DBNull data becomes one empty item on the server, so the joined result is "".
            Assert.Equal("", repse.AS_DataRequest(provider, DBNull.Value));
        }

        [Fact]
        public void ACallBeforeProgramLoginCarriesTheServersFault() {
            // The server throws a FaultException before login, and it reaches the caller as a
            // COMException carrying the same message.
            Assert.Equal("Sesion no iniciada", Assert.Throws<COMException>(() => Connect().BuscarFechaServidor()).Message);
        }

        [Fact]
        public void AfterARestartTheLibraryLogsInAgainButSendsNoWriteTwice() {
            KNmRepse repse = Login(), executor = Login(), updater = Login();
            RestartServer();
            int recsOut, errors;
            // After the restart, this read returns "" instead of faulting, so it gets through
            // without a new login from the test.
            Assert.Equal("", Records(repse, provider, out recsOut));
            object owner = null, prms = null, data;
            Assert.Throws<COMException>(() => executor.AS_Execute(provider, "x", ref prms, ref owner));
            Assert.Throws<COMException>(() => updater.AS_ApplyUpdates(provider, "u", -1, out errors, ref owner));
            // The Execute and ApplyUpdates calls above each ended in a COMException, and this
            // empty read shows that neither write was stored.
            Assert.Equal("", Records(repse, provider, out recsOut));
            RestartServer();
            string error;
            // After the second restart, the first EjecutarSQL fails and the next one succeeds. The
            // last assertion checks that the failed statement, the provider name, never reached
            // the shared SQL store.
            Assert.Throws<COMException>(() => repse.EjecutarSQL(new object[] { provider }, out data, out error));
            Assert.Equal(0, repse.EjecutarSQL(new object[] { "SELECT 2" }, out data, out error));
            Assert.Equal(new object[] { "SELECT 2" }, (object[])data);
            // DoesNotContain on a string checks for a substring, so the provider name must not
            // appear anywhere in the joined SQL records.
            Assert.DoesNotContain(provider, Records(repse, "SQL", out recsOut));
        }

        [Fact]
        public void ACallAfterDisposeIsACOMException() {
            KNmRepse repse = Login();
            repse.Dispose();
            object data;
            // Once the instance is disposed, a call on it surfaces as a COMException.
            Assert.Throws<COMException>(() => repse.Generic(new object[] { "a" }, out data));
        }
    }
}
