/*
 * Create-or-edit mode enum with explicit values 1 and 2, so default(Modo) matches neither member.
 */
namespace BackendPortal.Models.Enums
{
    public static class Enumeracion
    {
        public enum Modo
        {
            ALTA = 1,
            EDICION = 2
        }
    }
}
