/*
 * Profile fields, all strings and each null when absent; UserSession keeps one of these as
 * userData.
 */
namespace Data.models.Response.User.Retrieve
{
    public class GetProfileBody
    {
        public string Nombre { get; set; }
        public string SegundoNombre { get; set; }
        public string ApellidoPaterno { get; set; }
        public string ApellidoMaterno { get; set; }
        public string TelefonoPrincipal { get; set; }
        public string TelefonoSecundario { get; set; }
        public string Email { get; set; }
        public string IdCliente { get; set; }
        public string TipoDocumentoIdentidad { get; set; }
    }
}
