using SQLDBConnection;

namespace BackendPortal.DAL
{
    /// <summary>
    /// Normalizes a publication of any type through one stored procedure.
    /// </summary>
    public class InsightsDAL
    {
        /// <summary>
        /// Normalizar la publicacion segun su tipo
        /// </summary>
        /// <param name="id">Id de la publicacion</param>
        /// <param name="tipo">Tipo de la publicacion</param>
        public static void Normalizar(int? id, string tipo)
        {
            // The id may be null and is sent as-is; the tipo value decides which kind of
            // publication the procedure normalizes.
            var connFunctions = new ConnectionFunctions();
            connFunctions.AddParam("Id", id);
            connFunctions.AddParam("Tipo", tipo);
            connFunctions.Update("SP_Backend_Insights_Normalizar");
        }
    }
}
