/*
 * Enums for music shuffle and repeat modes and playback states, numbered from 0.
 */
using UnityEngine;

public enum MP_MusicShuffleMode {
	Default		=	0,
	Off		= 1,
	Songs		= 2,
	Albums		= 3
}

public enum MP_MusicRepeatMode {
	Default	= 0,
	None	=  1,
	One		= 2,
	All		= 3	
}


public enum MP_MusicPlaybackState {
	Stopped = 0,
	Playing, 
	Paused,
	MPMInterrupted,
	SeekingForward,
	SeekingBackward
}
