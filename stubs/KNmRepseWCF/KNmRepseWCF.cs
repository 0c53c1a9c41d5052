// Plain stand-in for the application server behind IKNmRepseWCF, which is not part of this
// project: it keeps the login of each session and text records by provider name in memory.
namespace KNmRepseWCF {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.ServiceModel;
    using System.ServiceModel.Description;
    using System.Threading;
    using KNmRepseBD.ServiceReference;
    
    
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession)]
    public class KNmRepseWCFService : IKNmRepseWCF {
        // One store for all sessions.
        static readonly Dictionary<string, List<string>> records = new Dictionary<string, List<string>>();
        object[] login;

        /// <summary>
        /// Opens the service at net.tcp://localhost:port/KNmRepseWCF.
        /// </summary>
        public static ServiceHost Open(int port) {
            ServiceHost host = new ServiceHost(typeof(KNmRepseWCFService));
            host.AddServiceEndpoint(typeof(IKNmRepseWCF), new NetTcpBinding(SecurityMode.None), "net.tcp://localhost:" + port + "/KNmRepseWCF");
            host.Description.Behaviors.Find<ServiceDebugBehavior>().IncludeExceptionDetailInFaults = true;
            host.Open();
            return host;
        }

        static void Main(string[] args) {
            using (Open(int.Parse(args[0]))) {
                Console.WriteLine("KNmRepseWCF listening on port " + args[0]);
                Thread.Sleep(Timeout.Infinite);
            }
        }

        void Sesion() {
            if (login == null) throw new FaultException("Sesion no iniciada");
        }

        List<string> Records(string providerName) {
            Sesion();
            lock (records) {
                List<string> list;
                if (!records.TryGetValue(providerName, out list)) list = records[providerName] = new List<string>();
                return list;
            }
        }

        void Add(string providerName, string record) {
            List<string> list = Records(providerName);
            lock (records) list.Add(record);
        }

        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData) {
            Add(ProviderName, Convert.ToString(Delta));
            ErrorCount = 0;
            return null;
        }

        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData) {
            List<string> list = Records(ProviderName);
            lock (records) {
                string[] taken = list.Take(Count == -1 ? list.Count : Count).ToArray();
                RecsOut = taken.Length;
                return string.Join(";", taken);
            }
        }

        public object AS_DataRequest(string ProviderName, object[] Data) {
            Sesion();
            return string.Join(";", Data);
        }

        public object AS_GetProviderNames() {
            Sesion();
            lock (records) return string.Join(";", records.Keys);
        }

        public object AS_GetParams(string ProviderName, ref object OwnerData) {
            List<string> list = Records(ProviderName);
            lock (records) return list.Count;
        }

        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData) {
            List<string> list = Records(ProviderName);
            lock (records) return list[Convert.ToInt32(Row)];
        }

        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData) {
            Add(ProviderName, CommandText);
        }

        public int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError) {
            pDataOUT = null;
            if (string.IsNullOrEmpty(Convert.ToString(pDataIN[0]))) { pStError = "Usuario no valido"; return 1; }
            login = pDataIN;
            pStError = "";
            pDataOUT = new object[] { pDataIN[1], pDataIN[0], 1, true, true, 0, "" };
            return 0;
        }

        public int Generic(object[] pDataIN, out object[] pDataOUT) {
            Sesion();
            pDataOUT = pDataIN;
            return pDataIN.Length;
        }

        public DateTime BuscarFechaServidor() {
            Sesion();
            return DateTime.Now;
        }

        public void ActualizarSalidas(string pStCodProg) {
            Add("SALIDAS", pStCodProg);
        }

        public void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT) {
            Sesion();
            pDataOUT = pArrPrograma.Select(p => (object)(p + ".exe " + pStParams)).ToArray();
        }

        public int GenerarRMT(object[] pDataIN) {
            Add("RMT", string.Join(";", pDataIN));
            return pDataIN.Length;
        }

        public void AsignaEmpresa(object[] pDataIN) {
            Add("EMPRESA", string.Join(";", pDataIN));
        }

        public int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError) {
            Sesion();
            pDataOUT = null;
            if (string.IsNullOrEmpty(Convert.ToString(pDataIN[0]))) { pStError = "Sentencia vacia"; return 1; }
            Add("SQL", string.Join(" ", pDataIN));
            pDataOUT = pDataIN;
            pStError = "";
            return 0;
        }
    }
}
