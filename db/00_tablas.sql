-- Tables of the change-management and QA system. Columns are named as the DA parameters and the
-- entity members; keys are generated ints, or uuids where the DA code keys by Guid.

CREATE TABLE auditoria (
    tabla text NOT NULL,
    codigo int,
    usuario_modificacion int,
    fecha timestamp NOT NULL DEFAULT now()
);

-- Lookups that the DA code reads and never writes, with a few seed rows.
CREATE TABLE departamento (
    DepartamentoId uuid PRIMARY KEY DEFAULT gen_random_uuid(),
    Nombre text NOT NULL
);

CREATE TABLE provincia (
    ProvinciaId uuid PRIMARY KEY DEFAULT gen_random_uuid(),
    DepartamentoId uuid NOT NULL REFERENCES departamento,
    Nombre text NOT NULL
);

CREATE TABLE distrito (
    DistritoId uuid PRIMARY KEY DEFAULT gen_random_uuid(),
    ProvinciaId uuid NOT NULL REFERENCES provincia,
    Nombre text NOT NULL
);

INSERT INTO departamento (Nombre) VALUES ('Lima'), ('Arequipa'), ('Cusco');
INSERT INTO provincia (DepartamentoId, Nombre)
SELECT DepartamentoId, p.Nombre
FROM departamento d
JOIN (VALUES ('Lima', 'Lima'), ('Lima', 'Huaral'), ('Arequipa', 'Arequipa'), ('Cusco', 'Cusco')) AS p (Departamento, Nombre)
  ON p.Departamento = d.Nombre;
INSERT INTO distrito (ProvinciaId, Nombre)
SELECT ProvinciaId, x.Nombre
FROM provincia p
JOIN (VALUES ('Lima', 'Miraflores'), ('Lima', 'San Isidro'), ('Huaral', 'Chancay'),
             ('Arequipa', 'Yanahuara'), ('Cusco', 'Wanchaq')) AS x (Provincia, Nombre)
  ON x.Provincia = p.Nombre;

CREATE TABLE tipo_cambio (
    Cod_TC serial PRIMARY KEY,
    Fecha timestamp NOT NULL,
    Moneda text NOT NULL,
    Compra numeric(10, 3) NOT NULL,
    Venta numeric(10, 3) NOT NULL
);

INSERT INTO tipo_cambio (Fecha, Moneda, Compra, Venta) VALUES
    ('2010-10-01', 'Dolar americano', 2.789, 2.791),
    ('2010-10-01', 'Euro', 3.801, 3.905),
    ('2010-10-04', 'Dolar americano', 2.786, 2.788);

CREATE TABLE menu (
    MenuId uuid PRIMARY KEY DEFAULT gen_random_uuid(),
    Nombre text NOT NULL,
    Url text,
    Orden int NOT NULL
);

INSERT INTO menu (Nombre, Url, Orden) VALUES
    ('Solicitudes', 'Solicitud.aspx', 1),
    ('RDC', 'RDC.aspx', 2),
    ('Pruebas QA', 'PlanPrueba.aspx', 3),
    ('Observaciones', 'Observacion.aspx', 4),
    ('Pases', 'SolicitudEmergencia.aspx', 5),
    ('Reportes', 'Reportes.aspx', 6),
    ('Seguridad', 'Usuario.aspx', 7);

CREATE TABLE motivo_reprogramacion (
    Id_Mot serial PRIMARY KEY,
    Desc_Mot text NOT NULL
);

INSERT INTO motivo_reprogramacion (Desc_Mot) VALUES
    ('Ambiente de pruebas no disponible'),
    ('Entrega tardia del desarrollo'),
    ('Cambio de prioridades'),
    ('Usuario no disponible para las pruebas');

-- Users, profiles and menus.
CREATE TABLE perfil (
    PerfilId uuid PRIMARY KEY DEFAULT gen_random_uuid(),
    Nombre text NOT NULL,
    Descripcion text,
    LogUsuarioId int
);

CREATE TABLE perfil_menu (
    PerfilId uuid NOT NULL REFERENCES perfil ON DELETE CASCADE,
    MenuId uuid NOT NULL REFERENCES menu,
    PRIMARY KEY (PerfilId, MenuId)
);

CREATE TABLE usuario (
    UsuarioId serial PRIMARY KEY,
    Nombres text NOT NULL,
    Login text NOT NULL,
    Email text,
    Password text,
    PerfilId uuid,
    LogUsuarioId int,
    Estado boolean NOT NULL DEFAULT true
);

-- Change requests, their Gantt and the source files.
CREATE TABLE solicitud (
    Cod_Sol serial PRIMARY KEY,
    Fec_Cam timestamp,
    Fec_Sol timestamp,
    Desc_Cam text,
    Mot_Cam text,
    Est_Sol int,
    Cod_CCNN int,
    Cod_JP int,
    Cod_Desa int,
    Cod_JQA int,
    Dias_Desa int,
    Ini_Desa timestamp,
    Fin_Desa timestamp,
    Ini_Doc timestamp,
    Fin_Doc timestamp,
    Fec_Env_QA timestamp,
    Esp_Tec_Desa text,
    Motivo text,
    usuario_creacion int,
    usuario_modificacion int
);

CREATE TABLE gantt (
    Cod_Gant serial PRIMARY KEY,
    Cod_Sol int,
    Ini_Desa timestamp,
    Fin_Desa timestamp,
    Ini_Doc timestamp,
    Fin_Doc timestamp,
    Fec_Env_QA timestamp,
    Total_Desa int,
    Ini_Hab_Qa timestamp,
    Fin_Hab_QA timestamp,
    Ini_Pru_QA timestamp,
    Fin_Pru_QA timestamp,
    Ini_Pru_Usu timestamp,
    Fin_Pru_Usu timestamp,
    Total_QA int,
    Ini_PP timestamp,
    Fin_PP timestamp,
    usuario_creacion int,
    usuario_modificacion int
);

CREATE TABLE fuente (
    Cod_Fue serial PRIMARY KEY,
    Nom_Fue text NOT NULL,
    Tipo_Fue text,
    Ext_Fue text,
    Nro_Version int,
    Fec_Ejec timestamp,
    Fec_Pase timestamp,
    Ruta_Destino text,
    Est_Fue int,
    Est_Prod int
);

CREATE TABLE historial_fuente (
    Cod_His serial PRIMARY KEY,
    Cod_Fue int NOT NULL,
    Fecha timestamp
);

CREATE TABLE solicitud_fuente (
    Cod_SolFue serial PRIMARY KEY,
    Cod_Sol int,
    Cod_Tipo int,
    Est_SolFue int,
    Rut_SolFue text,
    usuario_creacion int,
    usuario_modificacion int
);

CREATE TABLE detalle_solicitud_fuente (
    Cod_SolFue int NOT NULL,
    Cod_Fue int NOT NULL,
    Mod_Fue int,
    Est_FueSol int,
    Obs_Fue text,
    PRIMARY KEY (Cod_SolFue, Cod_Fue)
);

-- RDC: the change record of a request, its changed sources and what each profile did on it.
CREATE TABLE rdc (
    Cod_Rdc serial PRIMARY KEY,
    Cod_Sol int,
    Asunto_Rdc text,
    Tip_Cam int,
    Desc_Cam text,
    Imp_Cam text,
    Mot_Cam text,
    Fec_Pase timestamp,
    Cod_Cla int,
    Cod_Sati int,
    Cond_Prev text,
    Cam_Cont_Oper text,
    Cam_Dba text,
    Cam_Sop_Tec text,
    Cam_Ing_Sist text,
    Act_Pos_Cam text,
    Plan_Vue_Atras text,
    Man_Tec text,
    Man_Usu text,
    Pru_Unit text,
    Doc_Otro text,
    Est_Rdc int,
    Cod_CCNN int,
    Cod_JP int,
    Cod_JQA int,
    Cod_Desa int,
    Cod_AQA int,
    Cod_Usu int,
    NroIter int,
    Motivo text,
    Accion_Tomar text,
    Fec_Env_QA timestamp,
    FechaPaseProduccion timestamp,
    AConsiderar text,
    usuario_creacion int,
    usuario_modificacion int,
    fecha_creacion timestamp,
    fecha_modificacion timestamp
);

-- No foreign key to rdc: DADetalleRdc.Insert writes a row under the next RDC number.
CREATE TABLE detalle_rdc (
    Cod_Rdc int NOT NULL,
    Cod_Fue int NOT NULL,
    Version int,
    Ruta_Origen text,
    Fec_Fue timestamp,
    Desc_Cam_Fue text,
    PRIMARY KEY (Cod_Rdc, Cod_Fue)
);

CREATE TABLE contenido_rdc (
    Nro_Check int NOT NULL,
    Cod_RDC int NOT NULL,
    Rspta1 int, Rspta2 int, Rspta3 int, Rspta4 int, Rspta5 int,
    Rspta6 int, Rspta7 int, Rspta8 int, Rspta9 int, Rspta10 int,
    Estado int,
    usuario_creacion int,
    usuario_modificacion int,
    PRIMARY KEY (Nro_Check, Cod_RDC)
);

CREATE TABLE accion_rdc (
    Cod_Rdc int NOT NULL,
    PerfilId uuid NOT NULL,
    Cambios text,
    Resultados text,
    Est_Resultados int,
    Ruta_Observaciones text,
    PRIMARY KEY (Cod_Rdc, PerfilId)
);

CREATE TABLE evaluacion_rdc (
    Cod_Rdc int NOT NULL,
    TipoEvaluacion int NOT NULL,
    Evaluacion text,
    PRIMARY KEY (Cod_Rdc, TipoEvaluacion)
);

CREATE TABLE pase_rdc (
    Cod_Rdc int NOT NULL,
    Tipo int NOT NULL,
    Cambios text,
    Desc_Resultados text,
    PRIMARY KEY (Cod_Rdc, Tipo)
);

-- QA testing.
CREATE TABLE plan_prueba (
    Cod_Plan serial PRIMARY KEY,
    Cod_RDC int,
    Avance_Real int,
    Avance_Planif int,
    Fec_Ini_F1 timestamp,
    Fec_Fin_F1 timestamp,
    Fec_Ini_F2 timestamp,
    Fec_Fin_F2 timestamp,
    Fec_Ini_F3 timestamp,
    Fec_Fin_F3 timestamp,
    Ava_Real_F1 int,
    Ava_Plan_F1 int,
    Ava_Real_F2 int,
    Ava_Plan_F2 int,
    Ava_Real_F3 int,
    Ava_Plan_F3 int,
    usuario_creacion int,
    usuario_modificacion int
);

CREATE TABLE detalle_plan_prueba (
    Cod_Plan int NOT NULL,
    Fase int NOT NULL,
    Cod_Subfase int NOT NULL,
    Cod_Tarea int NOT NULL,
    Fec_ini timestamp,
    Fec_Fin timestamp,
    Duracion int,
    Desc_Tarea text,
    Amb_Prueba text,
    Estado int,
    Avance_Real int,
    Avance_Planif int,
    Obs text,
    PRIMARY KEY (Cod_Plan, Fase, Cod_Subfase, Cod_Tarea)
);

CREATE TABLE maestro_caso_prueba (
    Nro_Caso serial PRIMARY KEY,
    Desc_Caso text,
    Resul_Espe text,
    Criticidad int,
    usuario_creacion int,
    usuario_modificacion int
);

CREATE TABLE checklist_prueba (
    Nro_Check serial PRIMARY KEY,
    Cod_RDC int,
    Cod_Aqa int,
    Nro_Iter int,
    usuario_creacion int,
    usuario_modificacion int
);

CREATE TABLE detalle_checklist_prueba (
    Nro_Check int NOT NULL,
    Nro_Caso int NOT NULL,
    Fecha_Prueba timestamp,
    Desc_Caso text,
    Datos_Prueba text,
    Resul_Espe text,
    Criticidad int,
    Estado int,
    Obs text,
    Ruta_Doc_Pruebas text,
    PRIMARY KEY (Nro_Check, Nro_Caso)
);

CREATE TABLE certificado_prueba (
    Cod_Certi serial PRIMARY KEY,
    Cod_RDC int,
    Desc_Certi text,
    Tipo_Prueba int,
    Resultado text,
    Fec_Certi timestamp,
    Obs_Ries text,
    usuario_creacion int,
    usuario_modificacion int
);

CREATE TABLE tiempos_personal_qa (
    Cod_Tarea serial PRIMARY KEY,
    Cod_Aqa int,
    Desc_Tarea text,
    Fec_ini timestamp,
    Fec_fin timestamp,
    Tipo_Tarea int,
    usuario_creacion int,
    usuario_modificacion int
);

CREATE TABLE reprogramacion_rdc (
    Cod_Rep serial PRIMARY KEY,
    Cod_RDC int,
    Cod_AQA int,
    Total_Dias int,
    Fec_MaxRDC timestamp,
    Fec_Ini_Amb timestamp,
    Fec_Fin_Amb timestamp,
    Fec_Ini_Pqa timestamp,
    Fec_Fin_Pqa timestamp,
    Fec_Ini_Pusu timestamp,
    Fec_Fin_Pusu timestamp,
    Fec_Ini_pp timestamp,
    Fec_Fin_pp timestamp,
    Fec_Nvo_Comp timestamp,
    Id_Mot int REFERENCES motivo_reprogramacion,
    usuario_creacion int,
    usuario_modificacion int
);

-- Observations.
CREATE TABLE observacion (
    Cod_InfObs serial PRIMARY KEY,
    Cod_RDC int,
    Nro_Obs int,
    Nro_ContCamb int,
    Nro_Pend int,
    Nro_Soluc int,
    Nro_NoAplica int,
    usuario_creacion int,
    usuario_modificacion int,
    fecha_creacion timestamp NOT NULL DEFAULT now()
);

CREATE TABLE detalle_observacion (
    Cod_InfObs int NOT NULL,
    Nro_Caso int NOT NULL,
    Fec_Obs timestamp,
    Modulo int,
    Desc_Obs text,
    Usuario_Obs int,
    Tipo int,
    Estado int,
    Fec_Sol timestamp,
    Accion_Tomar text,
    Replica text,
    PRIMARY KEY (Cod_InfObs, Nro_Caso)
);

CREATE TABLE maestro_observacion (
    Nro_Obs serial PRIMARY KEY,
    Desc_Obs text,
    Modulo int,
    Tipo int,
    usuario_creacion int,
    usuario_modificacion int
);

-- Emergency and reversed passes.
CREATE TABLE solicitud_emergencia (
    Cod_Sol_Emergencia serial PRIMARY KEY,
    Desc_Mot text,
    Est_Sol_Eme int,
    Fec_Comp timestamp,
    Resultados text,
    usuario_creacion int,
    usuario_modificacion int
);

CREATE TABLE detalle_solicitud_emergencia (
    Cod_Sol_Emergencia int NOT NULL,
    Cod_Fue int NOT NULL,
    Desc_Cam text,
    Ruta_Origen text,
    Fec_Fue timestamp,
    PRIMARY KEY (Cod_Sol_Emergencia, Cod_Fue)
);

CREATE TABLE solicitud_reversa (
    Cod_Sol_Reversa serial PRIMARY KEY,
    Cod_RDC int,
    Motivo_Cambio text,
    Est_Sol_Rev int,
    Comentario_JP text,
    Obs_Control_Cambio text,
    Resultados_PP text,
    usuario_creacion int,
    usuario_modificacion int,
    fecha_creacion timestamp NOT NULL DEFAULT now()
);

CREATE TABLE detalle_solicitud_reversa (
    Cod_Sol_Reversa int NOT NULL,
    Cod_Fue int NOT NULL,
    Fec_Nueva timestamp,
    Fec_Ant timestamp,
    PRIMARY KEY (Cod_Sol_Reversa, Cod_Fue)
);
