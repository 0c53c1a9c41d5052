// Does the desktop client's part: creates KNmRepse, points it at the application server given as
// host and port, then runs one call a line from standard input ("Name|arg|arg...") and prints
// the result and each out value.
namespace KNmRepseCliente {
    using System;
    using System.Linq;
    using System.Runtime.InteropServices;
    using KNmRepseBD;
    
    
    static class Program {
        /// <summary>
        /// Arrays are flattened recursively, so {"a", {1, 2}} prints as "a, 1, 2". DBNull is named
        /// explicitly because Convert.ToString would print it as an empty string.
        /// </summary>
        static string Text(object value) {
            if (value is object[]) return string.Join(", ", ((object[])value).Select(Text));
            if (value is DBNull) return "DBNull";
            return Convert.ToString(value);
        }

        static void Print(params object[] values) {
            Console.WriteLine(string.Join(" | ", values.Select(Text)));
        }

        // The items of a call; none is sent as DBNull, as the client does.
        static object Items(string[] a, int from) {
            // For "Generic" alone, a has length 1 and the call gets DBNull. For "Generic|x|y" it
            // gets {"x", "y"}.
            if (a.Length <= from) return DBNull.Value;
            return a.Skip(from).Cast<object>().ToArray();
        }

        static void Main(string[] args) {
            KNmRepse repse = new KNmRepse();
            IKNmRepse kn = repse;
            Midas.IAppServer app = repse;
            // args[0] is the host and args[1] the port, with no check that they are there.
            kn.Set_Appserver(args[0], args[1]);
            string line;
            while ((line = Console.ReadLine()) != null) {
                string[] a = line.Split('|');
                // owner and prms are the defaults passed for the ref arguments of the AS_ calls.
                object outA, owner = null, prms = DBNull.Value;
                string error;
                int n;
                // Only COMException is caught. A line with too few fields, or a number that does
                // not parse, throws another exception that ends the loop and skips Dispose.
                try {
                    switch (a[0]) {
                        // Five fields follow the name, the second parsed as an int, as in
                        // "ProgramLogin|USR|7|A|H1|host1".
                        case "ProgramLogin": n = kn.ProgramLogin(new object[] { a[1], int.Parse(a[2]), a[3], a[4], a[5] }, out outA, out error); Print(n, outA, error); break;
                        case "Generic": n = kn.Generic(Items(a, 1), out outA); Print(n, outA); break;
                        case "BuscarFechaServidor": Print(kn.BuscarFechaServidor()); break;
                        case "ActualizarSalidas": kn.ActualizarSalidas(a[1]); Print("OK"); break;
                        // The three strings come first on the line, and every field after them
                        // becomes the program array.
                        case "BuscarPathProgramaArreglo": kn.BuscarPathProgramaArreglo(Items(a, 4), a[1], a[2], a[3], out outA); Print(outA); break;
                        case "GenerarRMT": Print(kn.GenerarRMT(Items(a, 1))); break;
                        case "AsignaEmpresa": kn.AsignaEmpresa(Items(a, 1)); Print("OK"); break;
                        case "EjecutarSQL": n = kn.EjecutarSQL(Items(a, 1), out outA, out error); Print(n, outA, error); break;
                        case "AS_GetProviderNames": Print(app.AS_GetProviderNames()); break;
                        // a[2] is sent as the delta, with MaxErrors -1.
                        case "AS_ApplyUpdates": outA = app.AS_ApplyUpdates(a[1], a[2], -1, out n, ref owner); Print(outA, n); break;
                        // a[2] is the record count and a[3] the command text. A line needs all
                        // four fields.
                        case "AS_GetRecords": outA = app.AS_GetRecords(a[1], int.Parse(a[2]), out n, 0, a[3], ref prms, ref owner); Print(outA, n); break;
                        case "AS_GetParams": Print(app.AS_GetParams(a[1], ref owner)); break;
                        case "AS_RowRequest": Print(app.AS_RowRequest(a[1], int.Parse(a[2]), 0, ref owner)); break;
                        // AS_Execute gets null Params here instead of DBNull.
                        case "AS_Execute": prms = null; app.AS_Execute(a[1], a[2], ref prms, ref owner); Print("OK"); break;
                        case "AS_DataRequest": Print(app.AS_DataRequest(a[1], Items(a, 2))); break;
                        default: Print("Unknown call: " + a[0]); break;
                    }
                }
                catch (COMException ex) { Console.WriteLine("COMException: " + ex.Message); }
            }
            // Reached only once standard input ends.
            repse.Dispose();
        }
    }
}
