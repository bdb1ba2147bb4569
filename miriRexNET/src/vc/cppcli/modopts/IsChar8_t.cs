namespace vc.cppcli.modopts { using System; using System.Collections.Generic; using System.Linq; using System.Text; using System.Threading.Tasks; class IsChar8_t { } }
