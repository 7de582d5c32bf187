namespace BackendPortal.Models
{
    // Status answer of a toggle action, serialized as {success: value}.
    public class RespuestaEstado<T>
    {
        public T success { get; set; }

        public RespuestaEstado(T value)
        {
            success = value;
        }
    }

    // Result of a save or delete action, serialized as {success: value}.
    public class RespuestaResultado<T>
    {
        public T success { get; set; }

        public RespuestaResultado(T value)
        {
            success = value;
        }
    }

    // Grid payload, serialized as {data: [...]} like the other grids.
    public class RespuestaGrilla<T>
    {
        public T data { get; set; }

        public RespuestaGrilla(T data)
        {
            this.data = data;
        }
    }

    // Result of a create action with the new id, serialized as {success: value, id: id}.
    public class RespuestaAlta<T1, T2>
    {
        public T1 success { get; set; }
        public T2 id { get; set; }

        public RespuestaAlta(T1 success, T2 id)
        {
            this.success = success;
            this.id = id;
        }
    }
}
