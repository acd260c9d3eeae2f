/*
 * Holds a GLSL vertex shader as a constant string, on a Java-backed class whose only public
 * constructor takes no arguments. The shader places each vertex with uMVPMatrix and maps its
 * texture coordinate through uSTMatrix. It then passes that coordinate to the fragment stage along
 * with its eight neighbours, each one step of texelWidth or texelHeight away.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Solrolin.Android.Litr.Filter.Video.GL.Shader {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.solrolin.android.litr.filter.video.gl.shader']/class[@name='VertexShader']"
	[global::Android.Runtime.Register ("com/solrolin/android/litr/filter/video/gl/shader/VertexShader", DoNotGenerateAcw=true)]
	public class VertexShader : global::Java.Lang.Object {

		/// <summary>
		/// Register maps this to a Java static field; as a C# const its text is built into any code
		/// that uses it. In the shader, top subtracts texelHeight from y and bottom adds it. With
		/// textureCoordinate (0.5, 0.5), texelWidth 0.001 and texelHeight 0.002, topRight = (0.5,
		/// 0.5) + (0.001, -0.002) = (0.501, 0.498) and bottomLeft = (0.5, 0.5) - (0.001, -0.002) =
		/// (0.499, 0.502).
		/// </summary>
		[Register ("THREE_X_THREE_TEXTURE_SAMPLING_VERTEX_SHADER")]
		public const string ThreeXThreeTextureSamplingVertexShader = "uniform mat4 uMVPMatrix;\nuniform mat4 uSTMatrix;\nattribute vec4 aPosition;\nattribute vec4 aTextureCoord;\nuniform highp float texelWidth;\nuniform highp float texelHeight;\nvarying highp vec2 textureCoordinate;\nvarying highp vec2 leftTextureCoordinate;\nvarying highp vec2 rightTextureCoordinate;\nvarying highp vec2 topTextureCoordinate;\nvarying highp vec2 topLeftTextureCoordinate;\nvarying highp vec2 topRightTextureCoordinate;\nvarying highp vec2 bottomTextureCoordinate;\nvarying highp vec2 bottomLeftTextureCoordinate;\nvarying highp vec2 bottomRightTextureCoordinate;\nvoid main()\n{\ngl_Position = uMVPMatrix * aPosition;\nvec2 widthStep = vec2(texelWidth, 0.0);\nvec2 heightStep = vec2(0.0, texelHeight);\nvec2 widthHeightStep = vec2(texelWidth, texelHeight);\nvec2 widthNegativeHeightStep = vec2(texelWidth, -texelHeight);\ntextureCoordinate = (uSTMatrix * aTextureCoord).xy;\nleftTextureCoordinate = textureCoordinate - widthStep;\nrightTextureCoordinate = textureCoordinate + widthStep;\ntopTextureCoordinate = textureCoordinate - heightStep;\ntopLeftTextureCoordinate = textureCoordinate - widthHeightStep;\ntopRightTextureCoordinate = textureCoordinate + widthNegativeHeightStep;\nbottomTextureCoordinate = textureCoordinate + heightStep;\nbottomLeftTextureCoordinate = textureCoordinate - widthNegativeHeightStep;\nbottomRightTextureCoordinate = textureCoordinate + widthHeightStep;\n}";

		/// <summary>
		/// Member table for the Java class; class_ref, the threshold properties and the constructor
		/// read it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/solrolin/android/litr/filter/video/gl/shader/VertexShader", typeof (VertexShader));
		internal new static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// JniPeerMembers, ThresholdClass and ThresholdType expose this binding's member table,
		/// Java class and managed type to the base Java.Lang.Object.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object; transfer says whether this peer takes ownership of
		/// javaReference.
		/// </summary>
		protected VertexShader (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.solrolin.android.litr.filter.video.gl.shader']/class[@name='VertexShader']/constructor[@name='VertexShader' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe VertexShader () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creation when a Java object already backs this instance, so only one exists
			// per peer.
			if (Handle != IntPtr.Zero)
				return;
			// Creates the Java object for the runtime type, so a managed subclass gets its own
			// Java class; the peer then adopts the new local reference as its handle before
			// construction is finished with the same signature.
			global::Java.Interop.JniObjectReference o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

	}
}
