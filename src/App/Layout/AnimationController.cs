using System;
using System.Windows.Media;

namespace App.Layout
{
	/// <summary>
	/// A media file an item or an effect host plays along: the file in its folder, and the player
	/// that runs it.
	/// </summary>
	internal class AnimationController
	{
		public string Folder;
		public string FilePath;
		private MediaPlayer player;

		/// <summary>
		/// Plays the file from its start.
		/// </summary>
		public void Begin()
		{
			Open();
			player.Position = TimeSpan.Zero;
			player.Play();
		}

		/// <summary>
		/// Plays the file on from where it stands.
		/// </summary>
		public void Run()
		{
			Open();
			player.Play();
		}

		private void Open()
		{
			if (player != null) return;
			player = new MediaPlayer();
			player.Open(new Uri(Folder + FilePath, UriKind.RelativeOrAbsolute));
		}
	}
}
