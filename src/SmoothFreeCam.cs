/*
 * Chase camera. Each frame it eases its rotation toward the target's, places itself distance units
 * behind the target along its own forward axis, and widens its field of view as the target speeds
 * up.
 */
using
UnityEngine;
using
System
.
Collections
;

public

class

SmoothFreeCam
:
MonoBehaviour
{
	
	
	public

	Transform

	target;

	private

	Vector3

	lastPos;

	private

	float

	speed;
	public

	float

	distance
	=
	5;

	public

	float

	rotDamp
	=
	5;

	void

	Start
	(
	)

	{

		lastPos
	=

	target
	.

	position

	;

	}


	void

	Update
	(

	)

	{

	
	// Rotation runs before Distance so the offset uses this frame's new forward axis.
	Rotation
	(

	)

	;

	
	Distance
	(

	)

	;

	
	Fov
	(

	)

	;

	}


	void

	Rotation
	(

	)

	{

		// The lerp factor is rotDamp * deltaTime, so at 5 and 60 fps each frame closes about 8% of
		// the remaining angle.
		transform
	.

	rotation

	=

	Quaternion
	.

	Lerp
	(

	transform
	.

	rotation
	,

	target
	.

	rotation
	,

	rotDamp

	*

	Time
	.

	deltaTime
	)

	;

	}


	void

	Distance
	(

	)

	{

	
	transform
	.

	position

	=

	target
	.

	position

	;

	
	transform
	.

	position

	-=

	transform
	.

	forward

	*

	distance

	;

	}


	void

	Fov
	(

	)

	{

	
	speed

	=

	(

	target
	.

	position

	-

	lastPos

	)

	.

	magnitude

	/

	Time
	.

	deltaTime

	;

		lastPos
	=

	target
	.

	position

	;

		// The factor 3.6 converts units per second to km/h when a unit is a metre.
		speed
	*=

	3.6f

	;

	
	// The field of view goes from 60 at rest to 80 at 100 km/h and above, since Lerp clamps; 50
	// km/h gives 70.
	GetComponent
	<
	Camera
	>
	(
	)
	.

	fieldOfView

	=

	60

	+

	Mathf
	.

	Lerp
	(

	0
	,

	20
	,

	speed

	/

	100

	)

	;

	}

}
