/*
 * Plain value holders for 3D data: Vector carries X, Y and Z, Quaternion adds W, and Pose pairs a
 * name with a translation vector and a rotation quaternion. Each Copy builds a new object and
 * copies the fields into it one by one.
 */
namespace MMD
{
    public class Vector
    {
        public Vector() : base()
        {
        }

        public Vector Copy()
        {
            Vector vt;
            vt = new Vector();
            vt.X = this.X;
            vt.Y = this.Y;
            vt.Z = this.Z;
            return vt;
        }

        public float X;
        public float Y;
        public float Z;
    }

    public class Quaternion : Vector
    {
        public Quaternion() : base()
        {
        }

        /// <summary>
        /// Hides Vector.Copy rather than overriding it, so a Quaternion reached through a Vector
        /// reference is copied as a plain Vector, without W.
        /// </summary>
        public Quaternion Copy()
        {
            Quaternion qt;
            qt = new Quaternion();
            qt.X = this.X;
            qt.Y = this.Y;
            qt.Z = this.Z;
            qt.W = this.W;
            return qt;
        }

        public float W;
    }

    public class Pose
    {
        public Pose()
        {
        }

        public Pose Copy()
        {
            Pose pose;
            pose = new Pose();
            pose.Name = this.Name.Copy();
            pose.Trans.X = this.Trans.X;
            pose.Trans.Y = this.Trans.Y;
            pose.Trans.Z = this.Trans.Z;
            pose.Rot.X = this.Rot.X;
            pose.Rot.Y = this.Rot.Y;
            pose.Rot.Z = this.Rot.Z;
            pose.Rot.W = this.Rot.W;
            return pose;
        }

        public String Name;
        /// <summary>
        /// Trans and Rot are readonly, so Copy fills the fields of the new pose's own objects
        /// instead of replacing them.
        /// </summary>
        public readonly Vector Trans = new Vector();
        public readonly Quaternion Rot = new Quaternion();
    }
}
