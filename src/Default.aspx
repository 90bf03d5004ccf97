<%@ Page Title="Usuarios" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="PruebaTecnica._Default" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:GridView ID="gvRegistros" runat="server" AutoGenerateColumns="false" OnRowCommand="gvRegistros_RowCommand">
        <Columns>
            <asp:BoundField DataField="Id" HeaderText="Id" />
            <asp:BoundField DataField="nombre" HeaderText="Nombre" />
            <asp:BoundField DataField="edad" HeaderText="Edad" />
            <asp:BoundField DataField="email" HeaderText="Email" />
            <asp:ButtonField CommandName="Editar" Text="Editar" />
            <asp:ButtonField CommandName="Eliminar" Text="Eliminar" />
        </Columns>
    </asp:GridView>
    <p><a href="Crear.aspx">Crear usuario</a></p>
    <p>
        <asp:Label ID="lblIdBuscador" runat="server" Text="Id" AssociatedControlID="txtIdBuscador" />
        <asp:TextBox ID="txtIdBuscador" runat="server" />
        <asp:Button ID="btnBuscar" runat="server" Text="Buscar" OnClick="btnBuscar_Click" />
    </p>
    <p>
        <asp:Label ID="lblNombreBuscador" runat="server" Text="Nombre" AssociatedControlID="txtNombreBuscador" />
        <asp:TextBox ID="txtNombreBuscador" runat="server" />
        <asp:Label ID="lblEdadBuscador" runat="server" Text="Edad" AssociatedControlID="txtEdadBuscador" />
        <asp:TextBox ID="txtEdadBuscador" runat="server" />
        <asp:Label ID="lblEmailBuscador" runat="server" Text="Email" AssociatedControlID="txtEmailBuscador" />
        <asp:TextBox ID="txtEmailBuscador" runat="server" />
    </p>
</asp:Content>
