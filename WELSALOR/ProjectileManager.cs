/*
 * Holds a list of projectiles behind a property that returns the list itself and lets callers
 * replace it.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using welsalor_data;

namespace welsalor
{
    public class ProjectileManager
    {

        List<Projectile> projectileList  = new List<Projectile>();


        #region Members
        public List<Projectile> ProjectileList
        {
            get { return projectileList; }
            set { projectileList = value; }
        }
        #endregion
    }
}
