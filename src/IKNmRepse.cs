using System;
using System.Runtime.InteropServices;

namespace KNmRepseBD
{
    /// <summary>
    /// Early-bound COM interface for the client. Its members are the ones KNmRepse implements
    /// besides the AS_ data-provider calls.
    /// </summary>
    [Guid("5E541D49-7251-4592-981A-285AD92B24BE")]
    [ComVisible(true)]
    public interface IKNmRepse
    {
        /// <summary>
        /// Must be called before any other member. Each call replaces the service channel.
        /// </summary>
        void Set_Appserver(string host, string port);
        /// <summary>
        /// Regresa el acceso definitivo.
        /// </summary>
        /// <param name="p_data_in">
        /// El parámetro p_data_in es de tipo OBJECT, contiene cinco terminos.
        /// 0.- Codigo de Usuario (string)
        /// 1.- Código de Programa (integer).
        /// 2.- Tipo de usuario (string).
        /// 3.- ID del Host (cadena).
        /// 4.- Nombre de Host (cadena)
        /// </param>
        /// <param name="p_data_out">
        /// El parámetro p_data_out es de tipo OBJECT contiene siete terminos.
        /// 0.- Código de programa (integer).
        /// 1.- Nombre completo del Usuario (cadena de caracteres).
        /// 2.- Código Perfil (integer).
        /// 3.- Click en Tree View (BOOLEAN)
        /// 4.- Footer (BOOLEAN).
        /// 5.- Tipo de Referencia (INTEGER).
        /// 6.- Logo Tipo.
        /// </param>
        /// <param name="p_txtError"></param>
        int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError);

        /// <summary>
        /// A DBNull input is sent as a one-element array holding an empty string. Communication
        /// failures and timeouts are reported to the client, not retried.
        /// </summary>
        int Generic(object pDataIN, out object pDataOUT);
        /// <summary>
        /// Regresa la fecha del servidor
        /// </summary>
        DateTime BuscarFechaServidor();
        /// <summary>
        /// Actualiza los campos de la tabla SALIDAS
        /// </summary>
        void ActualizarSalidas(string pStCodProg);

        void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT);

        int GenerarRMT(object pDataIN);

        void AsignaEmpresa(object pDataIN);

        /// <summary>
        /// On a lost link or a timeout, the implementation reconnects and logs in again, then throws
        /// a COMException: the statement is not sent again, as the server may already have run it.
        /// </summary>
        int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError);
    }
}
