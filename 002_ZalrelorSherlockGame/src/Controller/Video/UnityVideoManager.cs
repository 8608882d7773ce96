/*
 * Creates and destroys Unity VideoPlayer components, each on its own child GameObject of this
 * behaviour and wrapped as IVideoPlayer. Created players are tracked in _players so
 * DisposeVideoPlayer and disposal of the manager can stop, dispose and destroy them.
 */
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.View;
using UnityEngine;
using UnityEngine.Video;
using System.Collections.Generic;
using System;

namespace Zalrelor.Sherlock.Game.Controller.Video
{
	public class UnityVideoManager : DisposableEntityBehaviour, IVideoManager
    {
		public IVideoPlayer CreateVideoPlayer(string playerName)
		{
			var playerGo = new GameObject("Video player: " + playerName);
			playerGo.transform.SetParent(transform);

			var videoPlayer = playerGo.AddComponent<VideoPlayer>();
			// One-shot URL playback drawn at the camera near plane and letterboxed with FitInside;
			// playOnAwake is off so nothing plays until Play is called.
			videoPlayer.isLooping = false;
			videoPlayer.renderMode = VideoRenderMode.CameraNearPlane;
			videoPlayer.source = VideoSource.Url;
			videoPlayer.aspectRatio = VideoAspectRatio.FitInside;
			videoPlayer.waitForFirstFrame = true;
			videoPlayer.audioOutputMode = VideoAudioOutputMode.Direct;
			videoPlayer.playOnAwake = false;

			var iPlayer = new UnityVideoPlayer(videoPlayer);
			_players.Add(videoPlayer.GetInstanceID(), iPlayer);

			return iPlayer;		
		}

		public void DisposeVideoPlayer(IVideoPlayer player)
		{
            if (player == null) throw new ArgumentNullException(nameof(player));

			// A player not tracked here is ignored rather than throwing.
			if (_players.ContainsKey(player.id))
				RemovePlayer(player);
		}

		private Dictionary<int, IVideoPlayer> _players = new Dictionary<int, IVideoPlayer>();

		protected override void DoManagedDispose()
		{
			if (_players != null)
			{
				// Values are copied first because RemovePlayer removes from _players, and changing
				// a Dictionary while enumerating it throws.
				var playerList = new List<IVideoPlayer>();
				foreach (var item in _players)
				{
					playerList.Add(item.Value);
				}

				for (int i = 0; i < playerList.Count; i++)
				{
					RemovePlayer(playerList[i]);
				}
			}

			_players = null;
		}

		private void RemovePlayer(IVideoPlayer player)
		{
			_players.Remove(player.id);
			player.Stop();

			var videoPlayer = player.GetVideoPlayer();
			player.Dispose();

			Destroy(videoPlayer.gameObject);
		}
	}
}
