// GamePlayObject implementation

#region Using Statements

using System;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

#endregion

namespace Avatar_Gold_Grab_Christmas
{
	///<summary>
	///Game Object that will show Texture2Ds on screen.
	///</summary>
	public abstract class GameplayObject
	{
		///<summary>
		///The active state of the player object.
		///</summary>
		public bool active = false;
		

		///<summary>
		///Constructors
		///</summary>
		
		protected GameplayObject ()
		{
		}
		
	
	/* METHODS
		******************************************
		*/
	
		///<summary>
		///Performs only once when the object is first created.
		///</summary>
		public virtual void Initialize ()
		{
			// Calling this again on an object that is already active changes nothing.
			if (!active)
			{
				//Set the active property to true so the object will draw and update.
				active = true;
			}
		}
		
	
		///<summary>
		///Update method for the object.
		///</summary>
		public virtual void Update (float elapsedTime)
		{
		}
		
	
		///<summary>
		///Draw the object as a Texture2D on screen.
		///</summary>
		public virtual void Draw( float elapsedTime, SpriteBatch spriteBatch, Texture2D sprite, Rectangle? sourceRectangle, Color color )
		{  
		}
		
		///<summary>
		///Destroys the object instance.
		///</summary>
		///<param name="source">The game object causing the destruction.</param>
		///<param name="cleanupOnly">Perform effect dispatching or cleanup
		/// notification only.</param>
		public virtual void Die (GameplayObject source, bool cleanupOnly)
		{
			// Only clears active here. Subclasses override this for effects, with cleanupOnly
			// asking them to skip dispatching.
			if (active)
			{
				active = false; // Setting this to false stops the object from drawing or updating.
			}
		}
		
	}
}
