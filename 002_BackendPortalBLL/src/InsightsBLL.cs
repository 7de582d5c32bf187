/*
 * Forwards an optional id and a type string to InsightsDAL.Normalizar and returns nothing.
 */
using BackendPortal.DAL;
using BackendPortal.Models;
using BackendPortal.Models.DTO;

namespace BackendPortal.BLL
{
    public class InsightsBLL
    {
        public static void Normalizar(int? id, string tipo)
        {
            InsightsDAL.Normalizar(id, tipo);
        }
    }
}
