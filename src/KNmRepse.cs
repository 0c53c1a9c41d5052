/*
 * Exposes a COM object whose methods each forward to a WCF channel of IKNmRepseWCF, turning COM
 * variants (DBNull, object) into the object[] the contract takes and WCF failures into
 * COMException. Set_Appserver must run before any other call, since every method uses the channel
 * it builds. ProgramLogin keeps its input so that InicializaServer can rebuild the channel and log
 * in again after a lost link or timeout. After reconnecting, the read calls repeat the request
 * once, the write calls throw, and the NOMINA and GLOBAL calls just throw. Dispose closes the
 * channel, or aborts it.
 */
#pragma warning disable
namespace KNmRepseBD {
    using System;
    using System.Runtime.InteropServices;
    using System.ServiceModel;
    
    
    [Guid("2B3559BD-29FD-49AD-9DA1-EDCB4340DF97")]
    [ProgId("KNmRepseBD.KNmRepse")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class KNmRepse : IKNmRepse, Midas.IAppServer, IDisposable {
        //Creamos la variable del canal que contendria el servicio
        ServiceReference.IKNmRepseWCF com;
        /// <summary>
        /// Last input given to ProgramLogin; InicializaServer sends it again on each reconnect.
        /// </summary>
        object g_data_in;
        /// <summary>
        /// Receives the output of the repeated login in InicializaServer; nothing else reads it.
        /// </summary>
        object g_data_out;
        /// <summary>
        /// Error text from the repeated login, used as the COMException message when that login
        /// returns 1.
        /// </summary>
        string g_Txterror;
        /// <summary>
        /// Host and port are kept so that a reconnect can rebuild the channel without the caller's
        /// help.
        /// </summary>
        string g_host;
        string g_port;
        /// <summary>
        /// Appended to the exception's full type name. The SERVICIO and GLOBAL methods add no
        /// separator, giving "System.TimeoutExceptionEl tiempo…", while NOMINA puts two spaces
        /// between the two.
        /// </summary>
        string Message = "El tiempo de inactividad ha sido superado, por favor ingrese nuevamente";
        /// <summary>
        /// Builds no channel, so every call before Set_Appserver works on a null channel and fails
        /// inside its try; the general catch turns that into a COMException naming
        /// System.NullReferenceException.
        /// </summary>
        public KNmRepse()
        { 
            
        }

        /// <summary>
        /// Rebuilds the channel and repeats the last login. Login result 1 is raised as a
        /// COMException carrying the server's error text. Any other result, including the 0 that
        /// ProgramLogin returns on a communication failure or timeout, lets the caller go on.
        /// </summary>
        private void InicializaServer()
        {
            // Uses the host and port stored by the last Set_Appserver call, which also aborts the
            // old, usually faulted, channel.
            Set_Appserver(g_host, g_port);
            // A login result of 1 leaves this method as a COMException, and that exception
            // replaces the original communication or timeout message in whichever catch block
            // called it.
            if (ProgramLogin(g_data_in, out g_data_out, out g_Txterror) == 1) throw new COMException(g_Txterror);
        }

        /// <summary>
        /// Each call replaces the channel. Server sessions are required by the contract, so an
        /// earlier login does not carry over to the new channel unless ProgramLogin is run again.
        /// </summary>
        public void Set_Appserver(string host, string port)
        {
            g_host = host;
            g_port = port;
            // An earlier channel, often faulted, is aborted before it is replaced.
            if (com != null) ((System.ServiceModel.IClientChannel)com).Abort();
            com = new KactusDiscovery.ServiceWrapper<ServiceReference.IKNmRepseWCF>(host, port).Channel;
        }

        private void OnChannelFaulted(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// A faulted WCF channel cannot be closed gracefully, so it is aborted. If Close fails on a
        /// healthy channel, the channel is aborted before the exception is rethrown, so it is never
        /// left open.
        /// </summary>
        public void Dispose()
        {
            if (com != null)
            {
                if (((System.ServiceModel.IClientChannel)com).State == System.ServiceModel.CommunicationState.Faulted)
                    ((System.ServiceModel.IClientChannel)com).Abort();
                else
                    try { ((System.ServiceModel.IClientChannel)com).Close(); }
                    catch { ((System.ServiceModel.IClientChannel)com).Abort(); throw; }
            }
        }

        #region SERVICIO
        /// <summary>
        /// FaultException derives from CommunicationException, so its catch must stay first;
        /// otherwise a server-side error would be treated as a lost link and trigger a reconnect.
        /// </summary>
        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData) {
            try {
                object o = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                // A null result is returned as DBNull.Value, which COM interop marshals as a null
                // variant rather than an empty one.
                if (o == null) return DBNull.Value;
                return o;
            }
            catch (System.ServiceModel.FaultException ex) { throw new COMException(ex.Message); }
            // The server may already have applied the delta, so it is not sent again.
            catch (System.ServiceModel.CommunicationException ex) { InicializaServer(); throw new COMException(ex.GetType().FullName + Message); }
            catch (System.TimeoutException ex) { InicializaServer(); throw new COMException(ex.GetType().FullName + Message); }
            catch (Exception ex) { throw new COMException(ex.GetType().FullName + ex.Message); }
        }

        //Regresa el recordset por GetRecords
        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object Params, ref object OwnerData) {
            // The contract needs a string and an object[]. A null CommandText is sent as "", and
            // DBNull Params become "" and are then wrapped.
            if (CommandText == null) CommandText = "";
            if (Params is DBNull) Params = "";
            object[] cParams;
            // Params that are already an object[] are sent as they are. Any other value is wrapped
            // in a one-element array, so 5 becomes { 5 } and DBNull becomes { "" }.
            if (Params is object[] && !(Params is DBNull) )  cParams = (object[])Params;
            else {
                cParams = new object[1];
                cParams[0] = Params;
            }
            try {
                object o = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref cParams, ref OwnerData);
                // Params is reset to "" on success; the values the server writes back through
                // cParams are not copied to the caller.
                Params = "";
                return o;
            }
            catch (System.ServiceModel.FaultException ex) { throw new COMException(ex.Message); }
            catch (System.ServiceModel.CommunicationException) { InicializaServer(); object o = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref cParams, ref OwnerData); Params = ""; return o; }
            catch (System.TimeoutException) { InicializaServer(); object o = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref cParams, ref OwnerData); Params = ""; return o; }
            catch (Exception ex) { throw new COMException(ex.GetType().FullName + ex.Message); }
        }

        /// <summary>
        /// Data must be DBNull or an object[]. The cast sits before the try, so any other type
        /// leaves as an InvalidCastException rather than a COMException.
        /// </summary>
        public object AS_DataRequest(string ProviderName, object Data) {
            object[] data;
            if (!(Data is DBNull)) data = (object[])Data;
            else {
                data = new object[1];
                data[0] = "";
            }
            // Only CommunicationException reconnects and repeats the request; a timeout is
            // reported without reconnecting.
            try { return com.AS_DataRequest(ProviderName, data); }
            catch (System.ServiceModel.FaultException ex) { throw new COMException(ex.Message); }
            catch (System.ServiceModel.CommunicationException) { InicializaServer(); return com.AS_DataRequest(ProviderName, data); }
            catch (System.TimeoutException ex) { throw new COMException(ex.GetType().FullName + Message); }
            catch (Exception ex) { throw new COMException(ex.GetType().FullName + ex.Message); }
        }

        /// <summary>
        /// Same pattern as AS_DataRequest: one repeat after a reconnect on a lost link, and none on
        /// a timeout.
        /// </summary>
        public object AS_GetProviderNames() {
            try { return com.AS_GetProviderNames(); }
            catch (System.ServiceModel.FaultException ex) { throw new COMException(ex.Message); }
            catch (System.ServiceModel.CommunicationException) { InicializaServer(); return com.AS_GetProviderNames(); }
            catch (System.TimeoutException ex) { throw new COMException(ex.GetType().FullName + Message); }
            catch (Exception ex) { throw new COMException(ex.GetType().FullName + ex.Message); }
        }

        /// <summary>
        /// Same pattern as AS_DataRequest; OwnerData passes through by reference, both to the
        /// server and back from it.
        /// </summary>
        public object AS_GetParams(string ProviderName, ref object OwnerData) {
            try { return com.AS_GetParams(ProviderName, ref OwnerData); }
            catch (System.ServiceModel.FaultException ex) { throw new COMException(ex.Message); }
            catch (System.ServiceModel.CommunicationException) { InicializaServer(); return com.AS_GetParams(ProviderName, ref OwnerData); }
            catch (System.TimeoutException ex) { throw new COMException(ex.GetType().FullName + Message); }
            catch (Exception ex) { throw new COMException(ex.GetType().FullName + ex.Message); }
        }

        /// <summary>
        /// Same pattern as AS_DataRequest; the Row variant is passed on without conversion.
        /// </summary>
        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData) {
            try { return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData); }
            catch (System.ServiceModel.FaultException ex) { throw new COMException(ex.Message); }
            catch (System.ServiceModel.CommunicationException) { InicializaServer();  return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData); }
            catch (System.TimeoutException ex) { throw new COMException(ex.GetType().FullName + Message); }
            catch (Exception ex) { throw new COMException(ex.GetType().FullName + ex.Message); }
        }

        /// <summary>
        /// Never reconnects. A communication error is passed on with its own message only, without
        /// the type name or the timeout text.
        /// </summary>
        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData) {
            try { com.AS_Execute(ProviderName, CommandText, ref Params, ref OwnerData); }
            catch (System.ServiceModel.FaultException ex) { throw new COMException(ex.Message); }
            catch (System.ServiceModel.CommunicationException ex) { throw new COMException(ex.Message); }
            catch (System.TimeoutException ex) { throw new COMException(ex.GetType().FullName + Message); }
            catch (Exception ex) { throw new COMException(ex.GetType().FullName + ex.Message); }
        }
        #endregion
        #region GLOBAL
        /// <summary>
        /// The input is stored before the call, so a later reconnect replays it even when this
        /// login fails.
        /// </summary>
        public int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError) {
            try {
                g_data_in = p_data_in;
                object[] _out;
                // The cast is inside the try. An input that is not an object[] therefore becomes a
                // COMException carrying only the cast error message.
                int _Value = com.ProgramLogin((object[])p_data_in, out _out, out p_txtError);
                p_data_out = _out;
                return _Value;
            }
            catch (System.ServiceModel.FaultException ex) { throw new COMException(ex.Message); }
            catch (System.ServiceModel.CommunicationException ex) { p_data_out = 0; p_txtError = ex.Message; return 0; }
            catch (System.TimeoutException ex) { p_data_out = 0; p_txtError = ex.Message; return 0; }
            catch (Exception ex) { throw new COMException(ex.Message); }
        }

        public int Generic(object pDataIN, out object pDataOUT) {
            object[] _in;
            // DBNull is sent as { "" }; any other value must be an object[], cast outside the try.
            if (pDataIN is DBNull) { 
                _in = new object[1];
                _in[0] = "";
            }else _in = (object[])pDataIN;
            try {
                object[] _out;
                // Generic never reconnects. A lost link or timeout is reported with the Message
                // text, and the channel is left as it is.
                int _Value = com.Generic(_in, out _out);
                pDataOUT = _out;
                return _Value;
            }
            catch (System.ServiceModel.FaultException ex) { throw new COMException(ex.Message); }
            catch (System.ServiceModel.CommunicationException ex) { throw new COMException(ex.GetType().FullName + Message); }
            catch (System.TimeoutException ex) { throw new COMException(ex.GetType().FullName + Message); }
            catch (Exception ex) { throw new COMException(ex.GetType().FullName + ex.Message); }
        }
        #endregion GLOBALS

        #region NOMINA
        /// <summary>
        /// The NOMINA methods never reconnect; each failure other than a server fault is reported
        /// as the type name, two spaces and a message.
        /// </summary>
        public System.DateTime BuscarFechaServidor() {
            try { return com.BuscarFechaServidor(); }
            catch (System.ServiceModel.FaultException ex) { throw new COMException(ex.Message); }
            catch (System.ServiceModel.CommunicationException ex) { throw new COMException(ex.GetType().FullName + "  "+ Message); }
            catch (System.TimeoutException ex) { throw new COMException(ex.GetType().FullName + "  "+ Message); }
            catch (Exception ex) { throw new COMException(ex.GetType().FullName + "  "+ ex.Message); }
        }

        public void ActualizarSalidas(string pStCodProg) {
            try { com.ActualizarSalidas(pStCodProg); }
            catch (System.ServiceModel.FaultException ex) { throw new COMException(ex.Message); }
            catch (System.ServiceModel.CommunicationException ex) { throw new COMException(ex.GetType().FullName + "  "+ Message); }
            catch (System.TimeoutException ex) { throw new COMException(ex.GetType().FullName + "  "+ Message); }
            catch (Exception ex) { throw new COMException(ex.GetType().FullName + "  "+ ex.Message); }
        }

        /// <summary>
        /// The cast is inside the try, so a pArrPrograma that is not an object[] becomes a
        /// COMException naming System.InvalidCastException.
        /// </summary>
        public void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT) {
            try {
                object[] _pDataOUT;
                com.BuscarPathProgramaArreglo((object[])pArrPrograma, pStParams, pStTipUsua, pStCodUsua, out _pDataOUT);
                pDataOUT = _pDataOUT;
            }
            catch (System.ServiceModel.FaultException ex) { throw new COMException(ex.Message); }
            catch (System.ServiceModel.CommunicationException ex) { throw new COMException(ex.GetType().FullName + "  "+ Message); }
            catch (System.TimeoutException ex) { throw new COMException(ex.GetType().FullName + "  "+ Message); }
            catch (Exception ex) { throw new COMException(ex.GetType().FullName + "  "+ ex.Message); }
        }

        /// <summary>
        /// Returns the server's integer unchanged; a non-array pDataIN is reported like any other
        /// local error.
        /// </summary>
        public int GenerarRMT(object pDataIN) {
            try {
                return com.GenerarRMT((object[])pDataIN);
            }
            catch (System.ServiceModel.FaultException ex) { throw new COMException(ex.Message); }
            catch (System.ServiceModel.CommunicationException ex) { throw new COMException(ex.GetType().FullName + "  "+ Message); }
            catch (System.TimeoutException ex) { throw new COMException(ex.GetType().FullName + "  "+ Message); }
            catch (Exception ex) { throw new COMException(ex.GetType().FullName + "  "+ ex.Message); }
        }

        /// <summary>
        /// Sends nothing back; only an exception tells the caller that the call failed.
        /// </summary>
        public void AsignaEmpresa(object pDataIN) {
            try {
                com.AsignaEmpresa((object[])pDataIN);
            }
            catch (System.ServiceModel.FaultException ex) { throw new COMException(ex.Message); }
            catch (System.ServiceModel.CommunicationException ex) { throw new COMException(ex.GetType().FullName + "  "+ Message); }
            catch (System.TimeoutException ex) { throw new COMException(ex.GetType().FullName + "  "+ Message); }
            catch (Exception ex) { throw new COMException(ex.GetType().FullName + "  "+ ex.Message); }
        }

        public int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError) {
            try {
                object[] _pDataOUT;
                // pStError is written only when the server replies. If a catch below runs instead,
                // the method leaves by exception, so the out values are never seen.
                int _value = com.EjecutarSQL((object[])pDataIN, out _pDataOUT, out pStError);
                pDataOUT = _pDataOUT;
                return _value;
            }
            catch (System.ServiceModel.FaultException ex) { throw new COMException(ex.Message); }
            // The server may already have run the statement, so it is not sent again.
            catch (System.ServiceModel.CommunicationException ex) { InicializaServer(); throw new COMException(ex.GetType().FullName + "  " + Message); }
            catch (System.TimeoutException ex) { InicializaServer(); throw new COMException(ex.GetType().FullName + "  " + Message); }
            catch (Exception ex) { throw new COMException(ex.GetType().FullName + "  " + ex.Message); }
        }
        #endregion ANBOBERO
    }
}
#pragma warning restore
