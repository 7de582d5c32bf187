namespace BackendPortal.Models
{
    // Status answer of a toggle action, serialized as {success: value}.
    public class s<T>
    {
        public T success { get; set; }

        public s(T value)
        {
            success = value;
        }
    }

    // Result of a save or delete action, serialized as {success: value}.
    public class f<T>
    {
        public T success { get; set; }

        public f(T value)
        {
            success = value;
        }
    }

    // Grid payload, serialized as {data: [...]} like the other grids.
    public class d<T>
    {
        public T data { get; set; }

        public d(T data)
        {
            this.data = data;
        }
    }

    // Result of a create action with the new id, serialized as {success: value, id: id}.
    public class t<T1, T2>
    {
        public T1 success { get; set; }
        public T2 id { get; set; }

        public t(T1 success, T2 id)
        {
            this.success = success;
            this.id = id;
        }
    }
}
