/*
 * CodeDOM serializer for schema definition components that hands ordinary work to the standard
 * Component serializer and then appends an assignment to SerializedSchemaXML. Properties marked
 * with SchemaDefPropertyAttribute are written to resources. The assigned value is a generated call
 * to GetSchemaFromResources on the component, so the schema XML is read back from resources when
 * the generated code runs. An earlier SerializedSchemaXML assignment from the base pass is removed
 * first, so the appended one is the one left.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Resources;
using System.Windows.Forms;

using System.CodeDom;

using C1.Data;

namespace C1.Data.Design
{
	public class SchemaDefCodeDomSerializer : CodeDomSerializer
	{
		public override object Deserialize(IDesignerSerializationManager manager, object codeObj)
		{
			// Deserialization adds nothing here; the standard Component serializer rebuilds the
			// object.
			CodeDomSerializer baseClassSerializer = (CodeDomSerializer)manager.GetSerializer(typeof(Component),
				typeof(CodeDomSerializer));
			return baseClassSerializer.Deserialize(manager, codeObj);
		}

		public override object Serialize(IDesignerSerializationManager manager, object value)
		{
			CodeDomSerializer baseClassSerializer = (CodeDomSerializer)manager.GetSerializer(typeof(Component),
				typeof(CodeDomSerializer));
			object codeObject = baseClassSerializer.Serialize(manager, value);
			IComponent c = value as IComponent;
			// Without a site the component has no name to reference, so the base output is
			// returned unchanged.
			if (c == null || c.Site == null)
				return codeObject;

			CodeStatementCollection statements = codeObject as CodeStatementCollection;

			// Serialize properties tagged as resources
            SerializePropertiesToResources(manager, statements, c, new Attribute[] { new SchemaDefPropertyAttribute() });

            CodeExpression expr = GetSchemaResourceExpression(manager, c);

            // serialize edited schema
            CodeThisReferenceExpression thisRef = new CodeThisReferenceExpression();
            // The left side is this.<site name>.SerializedSchemaXML, built by name rather than
            // through the reference expression used for the call.
            CodePropertyReferenceExpression componentRef = new CodePropertyReferenceExpression(thisRef, c.Site.Name);
            CodePropertyReferenceExpression editSchemaRef = new CodePropertyReferenceExpression(componentRef, "SerializedSchemaXML");

            CodeAssignStatement editSchemaAssign = new CodeAssignStatement(editSchemaRef, expr);

            // replace an existing assignment of the serialized schema
            foreach (object stat in statements)
            {
                CodeAssignStatement assign = stat as CodeAssignStatement;
                if (assign != null)
                {
                    CodePropertyReferenceExpression propRef = assign.Left as CodePropertyReferenceExpression;
                    if (propRef != null && propRef.PropertyName == "SerializedSchemaXML")
                    {
                        statements.Remove(assign);
                        break;
                    }
                }
            }            

            statements.Add(editSchemaAssign);
            return statements;
		}

		private CodeDomSerializer GetBaseClassSerializer(IDesignerSerializationManager manager)
		{
			return (CodeDomSerializer)manager.GetSerializer(typeof(Component),
				typeof(CodeDomSerializer));
		}

        private CodeExpression GetSchemaResourceExpression(IDesignerSerializationManager manager, IComponent component)
        {
            // Refers by name to a variable called resources in the generated method; no
            // declaration for it is emitted here.
            CodeVariableReferenceExpression resourceManager = new CodeVariableReferenceExpression("resources");
            CodePrimitiveExpression componentNameExpr = new CodePrimitiveExpression(component.Site.Name);

            CodeThisReferenceExpression rootExpr = new CodeThisReferenceExpression();
            CodeExpression objectExpression = base.SerializeToReferenceExpression(manager, component);

            CodeMethodReferenceExpression getSchemaMethod = new CodeMethodReferenceExpression(objectExpression, "GetSchemaFromResources");

            // Builds a call of the form component.GetSchemaFromResources(resources, "name", this),
            // with the component's site name as the key.
            CodeMethodInvokeExpression gsExpr = new CodeMethodInvokeExpression(getSchemaMethod);
            gsExpr.Parameters.Add(resourceManager);
            gsExpr.Parameters.Add(componentNameExpr);
            gsExpr.Parameters.Add(rootExpr);

            return gsExpr;
        }

	}
}
