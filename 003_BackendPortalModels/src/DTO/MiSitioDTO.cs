/*
 * Declares serializable DTO subclasses of five entities, none of which adds members of its own.
 */
using System;

namespace BackendPortal.Models.DTO
{
    [Serializable]
    public class ContactoDTO : Contacto
    {
    }

    [Serializable]
    public class OportunidadesDTO : Oportunidades
    {
    }

    [Serializable]
    public class VariosDTO : Varios
    {
    }

    [Serializable]
    public class UsuariosDTO : Usuarios
    {
    }

    [Serializable]
    public class TordevikNewsDTO : TordevikNews
    {
    }
}
