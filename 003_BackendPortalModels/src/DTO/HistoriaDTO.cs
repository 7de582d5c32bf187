/*
 * Historia record marked serializable; every member comes from Historia.
 */
using System;

namespace BackendPortal.Models.DTO
{
    [Serializable]
    public class HistoriaDTO : Historia
    {
    }
}
